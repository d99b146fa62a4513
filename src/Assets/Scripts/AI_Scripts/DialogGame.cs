/*
 * Holds scene references for the in-game dialog: background and pitch sprites, pitch buttons, info
 * labels, board, pause and base containers, base markers, a PitchController and a set of tutorial
 * panels. Public fields on a MonoBehaviour are filled in the Unity inspector. The class has no
 * methods of its own, so every read or toggle of these objects happens in other scripts.
 */
using UnityEngine;

public class DialogGame : MonoBehaviour
{
    public GameObject spriteBg;
    public GameObject spriteBoxInHit;
    public GameObject spritePress;
    public GameObject spriteBall;
    public GameObject spriteCircle;
    public GameObject spriteStar;
    public GameObject spriteMove;
    public GameObject pitchAll;
    public GameObject spriteBoxInThrow;
    public GameObject moveInThrow;
    public GameObject spriteSpeedBg;
    public GameObject spriteBallHit;
    public GameObject spritePickOff;
    /// <summary>
    /// One button per pitch choice, held as an array so that callers can index them.
    /// </summary>
    public GameObject[] buttonPitch;
    public GameObject buttonPause;
    public UILabel labelInfo;
    public UILabel labelSpeed;
    public UILabel labelPitch;
    public GameObject containerBoard;
    public GameObject containerPause;
    public GameObject containerBase;
    public GameObject spriteBatter;
    public GameObject spriteFirst;
    public GameObject spriteSecond;
    public GameObject spriteThird;
    public PitchController pitchController;
    public GameObject pitchBadX;
    public GameObject pitchBadY;
    public GameObject pitchThrowY;

    //tutorials
    public GameObject tutorialsWarmUp;
    public GameObject tutorialsTapHit;
    public GameObject tutorialsBatBall;
    public GameObject tutorialsStrikeZone;
    public GameObject tutorialsStrikeOpponent;
    public GameObject tutorialsChosePitch;
    public GameObject tutorialsChosePlace;
    public GameObject tutorialsPlaceHand;
    public GameObject tutorialsEnd;
    public GameObject tutorialsEndReward;
}
