using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;

namespace JaldeNia.UI;

/// <summary>
/// A horizontal line label which can be used as a visual separator between controls.
/// </summary>
/// <remarks>
/// You can use the labels in <see cref="SystemColors"/> for the color: for example
/// <see cref="Control.ForeColor" /> can be <see cref="SystemColors.ControlText" />
/// <see cref="Control.BackColor" /> can be <see cref="SystemColors.Control" />
/// </remarks>
[Designer(typeof(HorizontalSeparatorDesigner))]
public class HorizontalSeparator : Label
{
    public HorizontalSeparator()
    {
    }
        
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public sealed override bool AutoSize
    {
        // Always reporting false keeps the label from sizing itself to its text.
        get => false;
        set => base.AutoSize = value;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public override Size MaximumSize
    {
        // The height limit of 2 matches SetBoundsCore, so the line is never taller than the
        // Fixed3D border.
        get => new Size(32767, 2);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public override Size MinimumSize
    {
        get => new Size(10, 2);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public override string Text
    {
        // The text is always empty, so only the border draws the line.
        get => "";
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public override BorderStyle BorderStyle
    {
        // Fixed3D on a 2-pixel-high label leaves only the sunken border edges, which draw the
        // line.
        get => BorderStyle.Fixed3D;
    }


    protected override Size DefaultSize
    {
        get => new Size(30, 2);
    }

    protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
    {
        // Every height request, whether from the designer, from code or from docking, is forced to
        // 2.
        height = 2;
        base.SetBoundsCore(x, y, width, height, specified);
    }


    public class HorizontalSeparatorDesigner : ControlDesigner
    {
        public HorizontalSeparatorDesigner() : base()
        {
            AutoResizeHandles = true;
        }

        /// <summary>
        /// Resize control, but not change height.
        /// </summary>
        public override SelectionRules SelectionRules
        {
            get
            {
                // Top and bottom sizing are left out, so the designer shows only the left and
                // right handles.
                return SelectionRules.RightSizeable | SelectionRules.LeftSizeable | SelectionRules.Moveable;
            }
        }
    }
}
