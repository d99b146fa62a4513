/// <summary>
/// Callback contract: the implementer receives the integer id of the button that was clicked.
/// </summary>
public interface OnButtonClickListener
{
    void OnButtonClick(int buttonId);
}
