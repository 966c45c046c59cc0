using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace JaldeNia.UI;

/// <summary>
/// Positions and sizes controls of dialogs whose text length depends on the language.
/// </summary>
public static class ControlLayoutHelpers
{
    /// <summary>
    /// Fits the button's width to its one-line caption, kept between the minimum and maximum.
    /// </summary>
    public static void AutosizeSinglelineButton(Button button, int maximumWidth, int minimumWidth = 75)
    {
        Size textSize = TextRenderer.MeasureText(button.Text, button.Font);
        int width = textSize.Width + button.Padding.Horizontal + 16;
        button.Width = System.Math.Max(System.Math.Min(width, maximumWidth), System.Math.Min(minimumWidth, maximumWidth));
        button.Height = System.Math.Max(button.Height, textSize.Height + button.Padding.Vertical + 10);
    }

    /// <summary>
    /// Centres the control in the given width, starting at the left bound.
    /// </summary>
    public static void CenterHorizontally(Control control, int left, int width)
    {
        control.Left = left + (width - control.Width) / 2;
    }

    /// <summary>
    /// Puts the control below the one above it, margins and the given distance between them.
    /// </summary>
    public static void OffsetDownFromControlEdge(this Control control, Control above, int distance = 4)
    {
        control.Top = above.Bottom + above.Margin.Bottom + control.Margin.Top + distance;
    }

    public static Control GetBottomMostControl(Control[] controls, bool includeMargin)
    {
        return controls.OrderByDescending(c => c.Bottom + (includeMargin ? c.Margin.Bottom : 0)).First();
    }

    /// <summary>
    /// Sets the container's client height so that it ends the given distance below the control's margin.
    /// </summary>
    public static void ResizeContainerVerticallyToFitControl(Control container, Control control, int extraDistance = 0)
    {
        container.ClientSize = new Size(container.ClientSize.Width, control.Bottom + control.Margin.Bottom + extraDistance);
    }

    /// <summary>
    /// Caps the width; an autosized label wraps its text inside it.
    /// </summary>
    public static void SetMaximumWidth(Control control, int width)
    {
        control.MaximumSize = new Size(width, 0);
        if (control.Width > width)
            control.Width = width;
    }

    /// <summary>
    /// Caps the width so that the right margin inside the container equals the left one.
    /// </summary>
    public static void SetMaximumWidthInsideContainer(Control control, Control container)
    {
        SetMaximumWidth(control, container.ClientSize.Width - control.Left * 2);
    }

    /// <summary>
    /// Fits the buttons to their captions and lines them up from the right, the last one the given
    /// margin from the container's right edge.
    /// </summary>
    public static void ResizeAndAlignHorizontalDialogueButtons(Button[] buttons, Control container, int rightMargin)
    {
        int right = container.ClientSize.Width - rightMargin;
        for (int i = buttons.Length - 1; i >= 0; i--)
        {
            AutosizeSinglelineButton(buttons[i], container.ClientSize.Width / 2);
            buttons[i].Left = right - buttons[i].Width;
            right = buttons[i].Left - buttons[i].Margin.Left - (i > 0 ? buttons[i - 1].Margin.Right : 0);
        }
    }
}
