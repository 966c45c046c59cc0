using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace JaldeNia.UI;

/// <summary>
/// Provide data for an event that asks whether subfolders should be processed.
/// </summary>
public class ProcessSubfoldersEventArgs : EventArgs
{
    /// <summary>
    /// Indicate whether subfolders should be processed for files.
    /// </summary>
    public bool ProcessSubfolders { get; set; }
}

/// <summary>
/// Progress indicator with a status message and optional Cancel button
/// </summary>
public partial class FormProgressIndicator : UserControl
{
    /// <summary>
    /// This event is raised when the Cancel button (<see cref="btnCancel"/>) is clicked.
    /// </summary>
    public event EventHandler<EventArgs> CancelButtonClick;

    public FormProgressIndicator()
    {
        InitializeComponent();

        // UserPaint with AllPaintingInWmPaint makes the control draw itself in WM_PAINT, and
        // ResizeRedraw repaints the whole client area on every resize so the border is redrawn.
        SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint, true);
        BorderStyle = BorderStyle.Fixed3D;

        // The button starts hidden so ShowCancelButton defaults to false, matching its
        // DefaultValue attribute.
        btnCancel.Visible = false;
        // Both Resize and Load re-run the layout, because the label and button are centred from
        // ClientSize, which changes after construction.
        Resize += (object sender, EventArgs args) =>
        {
            LayoutControls();
        };
        Load += (object sender, EventArgs args) =>
            {
                LayoutControls();
            };
    }

    /// <summary>
    /// Private field for <see cref="BorderColor"/>.
    /// </summary>
    private Color _borderColor = Color.Black;

    /// <summary>
    /// Border color. Use along with <see cref="Border3DStyle"/>; the border style is specified by that property.
    /// </summary>
    [DefaultValue(0)]
    [Description("Border color")]
    [Category("Appearance")]
    public Color BorderColor
    {
        get => _borderColor;
        set
        {
            _borderColor = value;
            Invalidate();
        }
    }

    /// <summary>
    /// Private field for <see cref="Border3DStyle"/>.
    /// </summary>
    private Border3DStyle _border3dStyle = Border3DStyle.Bump;

    /// <summary>
    /// 3D border style. Use along with <see cref="BorderColor"/>; the border color is specified by that property.
    /// </summary>
    [DefaultValue(Border3DStyle.Bump)]
    [Description("Border 3D style")]
    [Category("Appearance")]
    public Border3DStyle Border3DStyle
    {
        get => _border3dStyle;
        set
        {
            _border3dStyle = value;
            Invalidate();
        }
    }


    /// <summary>
    /// Status message text. Set to an empty string ("", or <c>string.Empty</c>) if not used.  Default is an empty string.
    /// </summary>
    [DefaultValue("")]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Browsable(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [Bindable(true)]
    public override string Text
    {
        get => lblStatus.Text;
        set
        {
            // Setting the same text again does nothing, which avoids a synchronous repaint and
            // relayout on every repeated status update.
            if (lblStatus.Text != value)
            {
                lblStatus.Text = value;
                // Refresh repaints at once, so the label's AutoSize size is current before
                // LayoutControls centres it.
                Refresh();
                LayoutControls();
            }
        }
    }


    private bool _showCancelButton;

    /// <summary>
    /// Visibility of <see cref="btnCancel"/> (visible/invisible).
    /// </summary>
    [DefaultValue(false)]
    [Description("Visibility of Cancel button")]
    [Category("Appearance")]
    public bool ShowCancelButton
    {
        // The stored choice: btnCancel.Visible reads false while the control is not shown.
        get => _showCancelButton;
        set
        {
            _showCancelButton = btnCancel.Visible = value;
            LayoutControls();
        }
    }

    /// <summary>
    /// Text on <see cref="btnCancel"/>.
    /// </summary>
    [DefaultValue("Cancel")]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Browsable(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [Bindable(true)]
    public string CancelButtonText
    {
        get => btnCancel.Text;
        set
        {
            if (btnCancel.Text != value)
            {
                btnCancel.Text = value;
                LayoutControls();
            }
        }
    }

    /// <summary>
    /// Font for <see cref="lblStatus"/> and <see cref="btnCancel"/>.
    /// </summary>
    public override Font Font
    {
        get => base.Font;
        set
        {
            base.Font = value;
            LayoutControls();
        }
    }

    /// <summary>
    /// Derived classes can override this to react to Cancel without subscribing to
    /// CancelButtonClick.
    /// </summary>
    protected virtual void OnCancelButtonClick(EventArgs e)
    {
        CancelButtonClick?.Invoke(this, e);
    }

    /// <summary>
    /// Resize the control to fit within its parent's client area
    /// </summary>
    /// <remarks>
    /// Stays the same height.
    /// </remarks>
    /// <seealso cref="CenterInsideParent()"/>
    public void ResizeToFitParent()
    {
        // This only applies inside a ContainerControl parent; inside any other parent it does
        // nothing.
        if (!(Parent is ContainerControl cc))
            return;
        // The control only ever shrinks to the parent's width and never grows; MinimumSize still
        // keeps the width at 100 or more.
        if (cc.ClientSize.Width < Width)
            Width = cc.ClientSize.Width;
    }

    /// <summary>
    /// Center the control inside its parent control
    /// </summary>
    /// <seealso cref="ResizeToFitParent"/>
    public void CenterInsideParent()
    {
        if (!(Parent is ContainerControl cc))
            return;
        // Integer division rounds odd remainders down, so with a parent width of 213 and a control
        // width of 100 the X value is 56; it goes negative when the control is larger than the
        // parent.
        Location = new Point((cc.ClientSize.Width - Width) / 2, (cc.ClientSize.Height - Height) / 2);
    }

    /// <summary>
    /// Center the control inside the bounding rectangle, for example within the visible part of the screen
    /// </summary>
    /// <param name="boundingRectange">The space that must contain this control after the operation</param>
    /// <seealso cref="ResizeToFitParent"/>
    public void CenterInsideParent(Rectangle boundingRectange)
    {
        if (!(Parent is ContainerControl))
            return;
        // The centre is computed in the rectangle's screen coordinates and turned into the
        // parent's client coordinates for Location; for example Left 0 and Right 300 with Width
        // 100 give a screen X of 100.
        var pt = new Point(boundingRectange.Left + (boundingRectange.Right - boundingRectange.Left - Width) / 2, boundingRectange.Top + (boundingRectange.Bottom - boundingRectange.Top - Height) / 2);
        Location = Parent.PointToClient(pt);
    }


    /// <summary>
    /// Save the Enabled states of all direct child controls of the container in a dictionary
    /// </summary>
    /// <param name="ctl">The container</param>
    /// <returns></returns>
    public Dictionary<string, bool> SaveContainerControlEnabledStates(ContainerControl ctl)
    {
        if (ctl is null)
            throw new ArgumentNullException(nameof(ctl));
        // Keys ignore case, so two children whose names differ only in case share one entry, and
        // the last one enumerated wins.
        var result = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
        // Only direct children are recorded; nested controls keep their own state and are never
        // captured.
        foreach (Control childControl in ctl.Controls)
            result[childControl.Name] = childControl.Enabled;
        return result;
    }

    /// <summary>
    /// Save the Enabled states of all direct child controls of the parent container in a dictionary
    /// </summary>
    /// <returns></returns>
    public Dictionary<string, bool>? SaveParentContainerControlEnabledStates()
    {
        if (!(Parent is ContainerControl cc))
            return null;
        return SaveContainerControlEnabledStates(cc);
    }

    /// <summary>
    /// Set the Enabled states of all direct child controls of the container
    /// </summary>
    /// <param name="ctl">The container</param>
    /// <param name="enabledStates">Previously saved states, as returned by <see cref="SaveContainerControlEnabledStates(ContainerControl)"/>.</param>
    public void RestoreContainerControlEnabledStates(ContainerControl ctl, Dictionary<string, bool> enabledStates)
    {
        if (ctl is null)
            throw new ArgumentNullException(nameof(ctl));
        // A null dictionary means nothing was saved (for example when there was no
        // ContainerControl parent), so nothing is changed.
        if (enabledStates is null)
            return;
        foreach (Control childControl in ctl.Controls)
        {
            // Children added after the save have no entry and keep their current Enabled state.
            if (enabledStates.TryGetValue(childControl.Name, out var myResult))
                childControl.Enabled = myResult;
        }
    }

    /// <summary>
    /// Set the Enabled states of all direct child controls of the parent container
    /// </summary>
    /// <param name="enabledStates">Previously saved states, as returned by <see cref="SaveContainerControlEnabledStates(ContainerControl)" />.</param>
    public void RestoreParentContainerControlEnabledStates(Dictionary<string, bool>? enabledStates)
    {
        if (!(Parent is ContainerControl cc))
            return;
        RestoreContainerControlEnabledStates(cc, enabledStates);
    }

    /// <summary>
    /// Disable all direct child controls of the container, except for the control names in <paramref name="skipControlNames"/>.
    /// </summary>
    /// <param name="ctl">The container</param>
    /// <param name="skipControlNames">Optional. Names of controls which must not be changed</param>
    public void DisableContainerControls(ContainerControl ctl, string[] skipControlNames)
    {
        if (ctl is null)
            throw new ArgumentNullException(nameof(ctl));

        // Create a hash set explicit case insensitive comparison
        var skipControlNames1 = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        // A null skip list disables every direct child, including this control if it is one of
        // them.
        if (skipControlNames is not null)
        {
            foreach (string myName in skipControlNames)
                skipControlNames1.Add(myName);
        }

        foreach (Control childControl in ctl.Controls)
        {
            if (!skipControlNames1.Contains(childControl.Name))
                childControl.Enabled = false;
        }
    }

    /// <summary>
    /// Disable all direct child controls of the parent container, except for the control names in <paramref name="skipControlNames"/>.
    /// </summary>
    /// <param name="skipControlNames">Optional. Names of controls which must not be changed</param>
    public void DisableParentContainerControls(string[] skipControlNames)
    {
        if (!(Parent is ContainerControl cc))
            return;
        DisableContainerControls(cc, skipControlNames);
    }

    private void LayoutControls()
    {
        if (ShowCancelButton)
        {
            // The button is sized first, because its height sets how much vertical room is left
            // for the label.
            ControlLayoutHelpers.AutosizeSinglelineButton(btnCancel, ClientSize.Width);
            // Capping the label size makes the AutoSize label wrap inside the space left above the
            // button.
            lblStatus.MaximumSize = new Size(ClientSize.Width, ClientSize.Height - btnCancel.Height);
            const int PADDING = 6;
            // The total height of label, margins, gap and button is centred as one block; for
            // example 13 + 3 + 6 + 3 + 23 = 48 in a 76 high client area gives a label top of 14.
            int h = lblStatus.Height + lblStatus.Margin.Bottom + PADDING + btnCancel.Margin.Top + btnCancel.Height;
            lblStatus.Location = new Point((ClientSize.Width - lblStatus.Width) / 2, (ClientSize.Height - h) / 2);
            // The button is placed from the label's bottom, so the label has to be positioned
            // first.
            btnCancel.Location = new Point((ClientSize.Width - btnCancel.Width) / 2, lblStatus.Bottom + PADDING);
        }
        else
        {
            lblStatus.MaximumSize = new Size(ClientSize.Width, ClientSize.Height);
            lblStatus.Location = new Point((ClientSize.Width - lblStatus.Width) / 2, (ClientSize.Height - lblStatus.Height) / 2);
        }
    }


    private void btnCancel_Click(object sender, EventArgs e)
    {
        OnCancelButtonClick(e);
    }

    [DllImport("User32.dll")]
    internal static extern IntPtr GetDCEx(IntPtr hWnd, IntPtr hRgn, int flags);
}
