/// <summary>
/// Holds the title, info, champion, result, button and count widgets of a result dialog; its Setup
/// changes none of them.
/// </summary>
public class DialogResult : UIDialog
{
	
	public UILabel labelTitle;
	
	public UILabel labelInfo;
	
	public UnityEngine.GameObject champion;
	
	public UnityEngine.GameObject result;
	
	public UnityEngine.GameObject button;
	
	public UILabel chaResult;
	
	public UILabel chaType;
	
	public UILabel butNum;
	
	public UILabel resResult;
	
	public UILabel resType;
	
	public void Setup()
	{
	}
}
