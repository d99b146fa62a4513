/*
 * Classifies the running device once and caches the result: it scales the screen against a 480x800
 * reference, flags small screens, and sets two flags from the phone model that Platform reports.
 * Each getter calls init on first use, so screenScale stays zero until a getter or init has run.
 */
using System;
using LitJson;
using UnityEngine;

public class GlobalDefine {
	public const float STANDARD_SCREEN_WIDTH = 480f;
	public const float STANDARD_SCREEN_HEIGHT = 800f;
	 
	/// <summary>
	/// Ratio of actual to reference size; a 960x1600 screen gives (2, 2).
	/// </summary>
	public static Vector2 screenScale;
	private static bool smallPhone = false;
	private static bool deleTree; 

	private static bool goodPhone;
	private static bool isInit = false;

    public static bool IsSmallPhone()
    {
		if(!isInit)
		{
			init ();	
		}
        return smallPhone;
    }

 	public static bool IsGoodPhone()
    {
		if(!isInit)
		{
			init ();	
		}
		
		return goodPhone;
    }
	
	public static bool IsDeleTree()
    {
		if(!isInit)
		{
			init ();	
		}
		
		return deleTree;
    }
	
	public static void init()
	{
		if(isInit){
			return;
		}
		isInit = true;
		screenScale.x = Screen.width / STANDARD_SCREEN_WIDTH;
		screenScale.y = Screen.height / STANDARD_SCREEN_HEIGHT;
		
		// Either dimension alone under its limit marks the phone small, so a 480-wide screen is
		// small however tall it is.
		if(Screen.height < 330 || Screen.width < 500){
			smallPhone = true;
		} else {
			smallPhone = false;
		}
		
		// A null model leaves goodPhone true and deleTree false.
		string model = Platform.GetPhoneModel();
		Debug.Log("============ model" + model);
		
		
		if(model != null && (model.Equals("SCH-I535") || model.Equals("MT25i"))){
			goodPhone = false;
		} else {
			goodPhone = true;
		}
		
		if( model != null && (model.Equals("GT-P5110") || model.Equals("XT910") || model.Equals("Galaxy Nexus") || model.Equals("GT-P3110"))){
			deleTree = true;
		} else {
			deleTree = false;
		}
	}
	
}
