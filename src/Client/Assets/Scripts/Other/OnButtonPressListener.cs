/// <summary>
/// Callback pair: the implementer is told, by integer button id, when a button goes down and when
/// it comes back up.
/// </summary>
public interface OnButtonPressListener
{
    void OnButtonPressDown(int buttonId);
    void OnButtonPressUp(int buttonId);
}
