/*
 * Routes clicks on the gameplay dialog's controls to game actions. Start calls init, which
 * registers this component as listener for the background sprite, five pitch buttons, the pick-off
 * sprite and the pause button, each tagged with an EButtonPlay value cast to int. OnButtonClick
 * casts the id back and dispatches: pitch buttons set the pitcher's pitch and then show the
 * position choice, and the other controls hand off to UIPlaying or GameplayManager.
 */
using UnityEngine;

public class GameScene : MonoBehaviour, OnButtonClickListener {

	// Use this for initialization
	void Start () {
		init ();
	}

    public void OnButtonClick(int buttonId)
    {
        EButtonPlay button = (EButtonPlay)buttonId;

        // Background taps skip the click sound, and every other id plays it before its action
        // runs.
        if (button != EButtonPlay.Bg)
        {
            AudioManager.instance.PlaySound(SoundIds.ButtonClick);
        }
        
        switch (button)
        {
            case EButtonPlay.Bg:
                // While showStart is set, a background tap ends the start phase; otherwise the tap
                // goes to UIPlaying.Click.
                if (GameplayManager.Instance.showStart)
                {
                    GameplayManager.Instance.EndBeginOfGame();
                }
                else
                {
                    UIPlaying.instance.Click();
                }
                break;
            case EButtonPlay.ButtonPitch0:
                // Button N stores entry N of the pitcher's PitchTypes as an int in iPitch, so
                // ButtonPitch4 needs a fifth entry in that list.
                FieldingManager.instance.Pitcher.iPitch = (int)FieldingManager.instance.Pitcher.Data.PitchTypes[0];
                UIPlaying.instance.ShowChoicePosition();
                break;
            case EButtonPlay.ButtonPitch1:

                FieldingManager.instance.Pitcher.iPitch = (int)FieldingManager.instance.Pitcher.Data.PitchTypes[1];
                UIPlaying.instance.ShowChoicePosition();
                break;
            case EButtonPlay.ButtonPitch2:

                FieldingManager.instance.Pitcher.iPitch = (int)FieldingManager.instance.Pitcher.Data.PitchTypes[2];
                UIPlaying.instance.ShowChoicePosition();
                break;
            case EButtonPlay.ButtonPitch3:

                FieldingManager.instance.Pitcher.iPitch = (int)FieldingManager.instance.Pitcher.Data.PitchTypes[3];
                UIPlaying.instance.ShowChoicePosition();
                break;
            case EButtonPlay.ButtonPitch4:

                FieldingManager.instance.Pitcher.iPitch = (int)FieldingManager.instance.Pitcher.Data.PitchTypes[4];

                UIPlaying.instance.ShowChoicePosition();
                break;
            case EButtonPlay.ButtonPickOff:

                UIPlaying.instance.StartPickOff();
                break;
            case EButtonPlay.ButtonPause:
                GameplayManager.Instance.ShowPause();
                break;
            // Ids outside the handled values are ignored.
            default:
                break;
        }
    }

	public void init()
	{
        // Each enum value passed here is the id that OnButtonClick casts back, so these values and
        // the switch cases must match.
        GameHelper.InitButtonClickListener(UIPlaying.instance.dialogGame.spriteBg, (int)EButtonPlay.Bg, this);
        GameHelper.InitButtonClickListener(UIPlaying.instance.dialogGame.buttonPitch[0], (int)EButtonPlay.ButtonPitch0, this);
        GameHelper.InitButtonClickListener(UIPlaying.instance.dialogGame.buttonPitch[1], (int)EButtonPlay.ButtonPitch1, this);
        GameHelper.InitButtonClickListener(UIPlaying.instance.dialogGame.buttonPitch[2], (int)EButtonPlay.ButtonPitch2, this);
        GameHelper.InitButtonClickListener(UIPlaying.instance.dialogGame.buttonPitch[3], (int)EButtonPlay.ButtonPitch3, this);
        GameHelper.InitButtonClickListener(UIPlaying.instance.dialogGame.buttonPitch[4], (int)EButtonPlay.ButtonPitch4, this);
        GameHelper.InitButtonClickListener(UIPlaying.instance.dialogGame.spritePickOff, (int)EButtonPlay.ButtonPickOff, this);
        GameHelper.InitButtonClickListener(UIPlaying.instance.dialogGame.buttonPause, (int)EButtonPlay.ButtonPause, this);

	}


	void OnGUI () {
    }
}
