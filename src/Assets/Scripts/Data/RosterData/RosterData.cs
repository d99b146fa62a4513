/*
 * Stores one team's roster as XML attributes: a player ID for each lineup, bench and pitching
 * slot, plus nine upgrade levels. Switch-based accessors map ERosterPositionType values to these
 * fields, and rating comparisons resolve IDs through AppManager's StorageManager. Placing a new
 * player runs a chain: GetMostReasonableRosterSlotForPlayer picks a slot, SwapWithInactive puts
 * the player there and moves the occupant to the inactive lists in StoreManager's team data, and
 * the displaced player is placed again, starting from the slot he lost, until no slot qualifies.
 * Swap checks test the player's position bits against masks in GlobeData.RosterPositionNum.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

[Serializable]
public class RosterData
{
    [XmlAttribute("Name")]
    public string Name;

    /// <summary>
    /// RosterDataList indexes rosters by this value and skips rosters whose ID is 0.
    /// </summary>
    [XmlAttribute("Id")]
    public int ID;

    /// <summary>
    /// With no XmlAttribute, XmlSerializer reads and writes this public field as a child element
    /// named ArtId, not as an attribute.
    /// </summary>
    public int ArtId;

    /// <summary>
    /// Each slot field from Catcher through Closer holds a player ID; GetRosterPositionType reads
    /// these fields by ERosterPositionType and SetRosterPositionPlayer writes them.
    /// </summary>
    [XmlAttribute("Catcher")]
    public int Catcher;

    [XmlAttribute("FirstBase")]
    public int FirstBase;

    [XmlAttribute("SecondBase")]
    public int SecondBase;

    [XmlAttribute("ThirdBase")]
    public int ThirdBase;

    [XmlAttribute("Shortstop")]
    public int Shortstop;

    [XmlAttribute("LeftField")]
    public int LeftField;

    [XmlAttribute("CenterField")]
    public int CenterField;

    [XmlAttribute("RightField")]
    public int RightField;

    [XmlAttribute("DesignatedHitter")]
    public int DesignatedHitter;

    [XmlAttribute("Sub1")]
    public int Sub1;

    [XmlAttribute("Sub2")]
    public int Sub2;

    [XmlAttribute("Sub3")]
    public int Sub3;

    [XmlAttribute("SP1")]
    public int SP1;

    [XmlAttribute("SP2")]
    public int SP2;

    [XmlAttribute("SP3")]
    public int SP3;

    [XmlAttribute("SP4")]
    public int SP4;

    [XmlAttribute("SP5")]
    public int SP5;

    [XmlAttribute("LongRelief")]
    public int LongRelief;

    [XmlAttribute("RP1")]
    public int RP1;

    [XmlAttribute("RP2")]
    public int RP2;

    [XmlAttribute("SetupMan")]
    public int SetupMan;

    [XmlAttribute("Closer")]
    public int Closer;

    /// <summary>
    /// The nine fields from PitchingCoach through OutfieldArms hold upgrade levels. They are
    /// reached through EUpgradeCategory in GetUpgradeLevel and SetUpgradeLevel and zeroed by
    /// ResetUpgrade.
    /// </summary>
    [XmlAttribute("PitchingCoach")]
    public int PitchingCoach;

    [XmlAttribute("HittingCoach")]
    public int HittingCoach;

    [XmlAttribute("BaseCoach")]
    public int BaseCoach;

    [XmlAttribute("Trainer")]
    public int Trainer;

    [XmlAttribute("PitchCalling")]
    public int PitchCalling;

    [XmlAttribute("CatcherArm")]
    public int CatcherArm;

    [XmlAttribute("InfieldHands")]
    public int InfieldHands;

    [XmlAttribute("OutfieldHands")]
    public int OutfieldHands;

    [XmlAttribute("OutfieldArms")]
    public int OutfieldArms;

    /// <summary>
    /// XmlSerializer needs this public parameterless constructor to create the object before
    /// filling its fields.
    /// </summary>
    public RosterData()
    {
    }

    /// <summary>
    /// Sums the hitting, power and speed ratings of the players in the slots at enum values 0 to
    /// 11, all looked up in BatterDataList, and divides by 36, which is twelve slots times three
    /// ratings. If every batter rates 60, 70 and 80, each adds 210, the total is 2520 and the
    /// result is 70. Each of these slots must resolve to a player, because the ratings are read
    /// directly from the lookup result.
    /// </summary>
    public float GetAvgBat()
    {
        float total = 0f;
        for (int i = 0; i < 12; i++)
        {
            int playerID = GetRosterPositionType((ERosterPositionType)i);
            PlayerData player = AppManager.instance.StorageManager.BatterDataList.getByID(playerID);
            total = total + ((float)player.HittingRating + (float)player.PowerRating + (float)player.SpeedRating);
        }
        total = total / 36f;
        return total;
    }

    /// <summary>
    /// Does the same for the ten slots at enum values 12 to 21, looked up in the pitcher list:
    /// stuff, arm and control ratings are summed and divided by 30, ten slots times three ratings.
    /// </summary>
    public float GetAvgPitch()
    {
        float total = 0f;
        for (int i = 0; i < 10; i++)
        {
            int playerID = GetRosterPositionType((ERosterPositionType)(i + 12));
            PlayerData player = AppManager.instance.StorageManager.PitcherDataList.getByID(playerID);
            total = total + ((float)player.StuffRating + (float)player.ArmRating + (float)player.ControlRating);
        }
        total = total / 30f;
        return total;
    }

    /// <summary>
    /// Maps each of the nine EUpgradeCategory values to its level field. The final test is written
    /// inverted, so any value other than the nine returns 0.
    /// </summary>
    public int GetUpgradeLevel(EUpgradeCategory upgrade)
    {
        if (upgrade == EUpgradeCategory.PitchingCoach)
        {
            return PitchingCoach;
        }
        if (upgrade == EUpgradeCategory.HittingCoach)
        {
            return HittingCoach;
        }
        if (upgrade == EUpgradeCategory.BaseCoach)
        {
            return BaseCoach;
        }
        if (upgrade == EUpgradeCategory.Trainer)
        {
            return Trainer;
        }
        if (upgrade == EUpgradeCategory.PitchCalling)
        {
            return PitchCalling;
        }
        if (upgrade == EUpgradeCategory.CatcherArm)
        {
            return CatcherArm;
        }
        if (upgrade == EUpgradeCategory.InfieldHands)
        {
            return InfieldHands;
        }
        if (upgrade == EUpgradeCategory.OutfieldHands)
        {
            return OutfieldHands;
        }
        if (upgrade != EUpgradeCategory.OutfieldArms)
        {
            return 0;
        }
        return OutfieldArms;
    }

    /// <summary>
    /// Writes num into the matching level field with no range check. A category outside the nine
    /// leaves every field unchanged.
    /// </summary>
    public void SetUpgradeLevel(EUpgradeCategory upgrade, int num)
    {
        if (upgrade == EUpgradeCategory.PitchingCoach)
        {
            PitchingCoach = num;
            return;
        }
        if (upgrade == EUpgradeCategory.HittingCoach)
        {
            HittingCoach = num;
            return;
        }
        if (upgrade == EUpgradeCategory.BaseCoach)
        {
            BaseCoach = num;
            return;
        }
        if (upgrade == EUpgradeCategory.Trainer)
        {
            Trainer = num;
            return;
        }
        if (upgrade == EUpgradeCategory.PitchCalling)
        {
            PitchCalling = num;
            return;
        }
        if (upgrade == EUpgradeCategory.CatcherArm)
        {
            CatcherArm = num;
            return;
        }
        if (upgrade == EUpgradeCategory.InfieldHands)
        {
            InfieldHands = num;
            return;
        }
        if (upgrade == EUpgradeCategory.OutfieldHands)
        {
            OutfieldHands = num;
            return;
        }
        if (upgrade == EUpgradeCategory.OutfieldArms)
        {
            OutfieldArms = num;
        }
    }

    /// <summary>
    /// Returns the player ID held in the given slot. Inactive, or any value not listed here, yields
    /// 0.
    /// </summary>
    public int GetRosterPositionType(ERosterPositionType position)
    {
        switch (position)
        {
            case ERosterPositionType.Catcher:
                {
                    return Catcher;
                }
            case ERosterPositionType.FirstBase:
                {
                    return FirstBase;
                }
            case ERosterPositionType.SecondBase:
                {
                    return SecondBase;
                }
            case ERosterPositionType.ThirdBase:
                {
                    return ThirdBase;
                }
            case ERosterPositionType.Shortstop:
                {
                    return Shortstop;
                }
            case ERosterPositionType.LeftField:
                {
                    return LeftField;
                }
            case ERosterPositionType.CenterField:
                {
                    return CenterField;
                }
            case ERosterPositionType.RightField:
                {
                    return RightField;
                }
            case ERosterPositionType.DesignatedHitter:
                {
                    return DesignatedHitter;
                }
            case ERosterPositionType.SP1:
                {
                    return SP1;
                }
            case ERosterPositionType.SP2:
                {
                    return SP2;
                }
            case ERosterPositionType.SP3:
                {
                    return SP3;
                }
            case ERosterPositionType.SP4:
                {
                    return SP4;
                }
            case ERosterPositionType.SP5:
                {
                    return SP5;
                }
            case ERosterPositionType.Sub1:
                {
                    return Sub1;
                }
            case ERosterPositionType.Sub2:
                {
                    return Sub2;
                }
            case ERosterPositionType.Sub3:
                {
                    return Sub3;
                }
            case ERosterPositionType.LongRelief:
                {
                    return LongRelief;
                }
            case ERosterPositionType.RP1:
                {
                    return RP1;
                }
            case ERosterPositionType.RP2:
                {
                    return RP2;
                }
            case ERosterPositionType.SetupMan:
                {
                    return SetupMan;
                }
            case ERosterPositionType.Closer:
                {
                    return Closer;
                }
        }
        return 0;
    }


    /// <summary>
    /// Zeroes all nine upgrade levels and leaves every slot assignment as it is.
    /// </summary>
    public void ResetUpgrade()
    {
        PitchingCoach = 0;
        HittingCoach = 0;
        BaseCoach = 0;
        Trainer = 0;
        PitchCalling = 0;
        CatcherArm = 0;
        InfieldHands = 0;
        OutfieldHands = 0;
        OutfieldArms = 0;
    }

    /// <summary>
    /// Picks up to three candidate slots for a player and returns the first one where he beats the
    /// weakest occupant of that slot's group. It returns Inactive when no candidate qualifies or
    /// the ID resolves to no player. rosterPosOld is the slot the player was just displaced from,
    /// or Inactive for a new arrival; only the default branch looks at the player's own position
    /// and role.
    /// </summary>
    public ERosterPositionType GetMostReasonableRosterSlotForPlayer(int ID, ERosterPositionType rosterPosOld)
    {
        ERosterPositionType result = ERosterPositionType.Inactive;
        ERosterPositionType firstChoice = ERosterPositionType.Inactive;
        ERosterPositionType secondChoice = ERosterPositionType.Inactive;
        ERosterPositionType thirdChoice = ERosterPositionType.Inactive;
        PlayerData byID = AppManager.instance.StorageManager.GetPlayerByID(ID);
        if (byID == null)
        {
            return result;
        }
        // This flag is set only for a generic Outfield batter arriving from the default branch. It
        // makes the group search compare all three outfield slots instead of LeftField alone.
        bool isOutfielder = false;
        switch (rosterPosOld)
        {
            // A player bumped from a fielding slot tries DesignatedHitter first and then the bench
            // group that starts at Sub1.
            case ERosterPositionType.Catcher:
            case ERosterPositionType.FirstBase:
            case ERosterPositionType.SecondBase:
            case ERosterPositionType.ThirdBase:
            case ERosterPositionType.Shortstop:
            case ERosterPositionType.LeftField:
            case ERosterPositionType.CenterField:
            case ERosterPositionType.RightField:
                {
                    firstChoice = ERosterPositionType.DesignatedHitter;
                    secondChoice = ERosterPositionType.Sub1;
                    break;
                }
            case ERosterPositionType.DesignatedHitter:
                {
                    firstChoice = ERosterPositionType.Sub1;
                    break;
                }
            // Players displaced from the bench or from SP2 to SP5 get no choice, so the result is
            // Inactive and a placement chain ends with them left on the inactive list.
            case ERosterPositionType.Sub1:
            case ERosterPositionType.Sub2:
            case ERosterPositionType.Sub3:
            case ERosterPositionType.SP2:
            case ERosterPositionType.SP3:
            case ERosterPositionType.SP4:
            case ERosterPositionType.SP5:
                {
                    break;
                }
            // A displaced SP1 tries SP2, which the group search widens to whichever of SP2 to SP5
            // holds the weakest player.
            case ERosterPositionType.SP1:
                {
                    firstChoice = ERosterPositionType.SP2;
                    break;
                }
            // LongRelief and SetupMan fall back to the RP1 and RP2 group, RP1 and RP2 fall back to
            // LongRelief, and a Closer tries SetupMan and then the RP group.
            case ERosterPositionType.LongRelief:
            case ERosterPositionType.SetupMan:
                {
                    firstChoice = ERosterPositionType.RP1;
                    break;
                }
            case ERosterPositionType.RP1:
            case ERosterPositionType.RP2:
                {
                    firstChoice = ERosterPositionType.LongRelief;
                    break;
                }
            case ERosterPositionType.Closer:
                {
                    firstChoice = ERosterPositionType.SetupMan;
                    secondChoice = ERosterPositionType.RP1;
                    break;
                }
            // This branch is reached for Inactive and any value not listed above, and it orders
            // the choices by the player's own position. Pitchers go by role, for example a
            // ShortRelief pitcher tries Closer, then SetupMan, then the weaker of RP1 and RP2.
            // Batters try their fielding slot, then DesignatedHitter, then the bench. A position
            // not listed here leaves every choice Inactive, so the method returns Inactive.
            default:
                {
                    if (!byID.IsBatter())
                    {
                        switch (byID.PlayerPosition)
                        {
                            case EPlayerPosition.Starter:
                                {
                                    firstChoice = ERosterPositionType.SP1;
                                    secondChoice = ERosterPositionType.SP2;
                                    break;
                                }
                            case EPlayerPosition.LongRelief:
                                {
                                    firstChoice = ERosterPositionType.LongRelief;
                                    secondChoice = ERosterPositionType.RP1;
                                    break;
                                }
                            case EPlayerPosition.MiddleRelief:
                                {
                                    firstChoice = ERosterPositionType.RP1;
                                    secondChoice = ERosterPositionType.LongRelief;
                                    break;
                                }
                            case EPlayerPosition.ShortRelief:
                                {
                                    firstChoice = ERosterPositionType.Closer;
                                    secondChoice = ERosterPositionType.SetupMan;
                                    thirdChoice = ERosterPositionType.RP1;
                                    break;
                                }
                        }
                    }
                    else
                    {
                        switch (byID.PlayerPosition)
                        {
                            case EPlayerPosition.Catcher:
                                {
                                    firstChoice = ERosterPositionType.Catcher;
                                    secondChoice = ERosterPositionType.DesignatedHitter;
                                    thirdChoice = ERosterPositionType.Sub1;
                                    break;
                                }
                            case EPlayerPosition.FirstBase:
                                {
                                    firstChoice = ERosterPositionType.FirstBase;
                                    secondChoice = ERosterPositionType.DesignatedHitter;
                                    thirdChoice = ERosterPositionType.Sub1;
                                    break;
                                }
                            case EPlayerPosition.SecondBase:
                                {
                                    firstChoice = ERosterPositionType.SecondBase;
                                    secondChoice = ERosterPositionType.DesignatedHitter;
                                    thirdChoice = ERosterPositionType.Sub1;
                                    break;
                                }
                            case EPlayerPosition.ThirdBase:
                                {
                                    firstChoice = ERosterPositionType.ThirdBase;
                                    secondChoice = ERosterPositionType.DesignatedHitter;
                                    thirdChoice = ERosterPositionType.Sub1;
                                    break;
                                }
                            case EPlayerPosition.Shortstop:
                                {
                                    firstChoice = ERosterPositionType.Shortstop;
                                    secondChoice = ERosterPositionType.DesignatedHitter;
                                    thirdChoice = ERosterPositionType.Sub1;
                                    break;
                                }
                            case EPlayerPosition.LeftField:
                                {
                                    firstChoice = ERosterPositionType.LeftField;
                                    secondChoice = ERosterPositionType.DesignatedHitter;
                                    thirdChoice = ERosterPositionType.Sub1;
                                    break;
                                }
                            case EPlayerPosition.CenterField:
                                {
                                    firstChoice = ERosterPositionType.CenterField;
                                    secondChoice = ERosterPositionType.DesignatedHitter;
                                    thirdChoice = ERosterPositionType.Sub1;
                                    break;
                                }
                            case EPlayerPosition.RightField:
                                {
                                    firstChoice = ERosterPositionType.RightField;
                                    secondChoice = ERosterPositionType.DesignatedHitter;
                                    thirdChoice = ERosterPositionType.Sub1;
                                    break;
                                }
                            // A generic outfielder starts at LeftField with isOutfielder set, so
                            // whichever of the three outfield slots holds the weakest player
                            // becomes the target.
                            case EPlayerPosition.Outfield:
                                {
                                    firstChoice = ERosterPositionType.LeftField;
                                    isOutfielder = true;
                                    secondChoice = ERosterPositionType.DesignatedHitter;
                                    thirdChoice = ERosterPositionType.Sub1;
                                    break;
                                }
                            // A DesignatedHitter has no fielding slot, so only DesignatedHitter
                            // and then the bench are tried.
                            case EPlayerPosition.DesignatedHitter:
                                {
                                    firstChoice = ERosterPositionType.DesignatedHitter;
                                    secondChoice = ERosterPositionType.Sub1;
                                    break;
                                }
                        }
                    }
                    break;
                }
        }
        // Choices are tried in order and the first that passes wins. When the second choice is
        // missing the search ends with Inactive, so a third choice is only tried after a second
        // one has failed.
        if (firstChoice != ERosterPositionType.Inactive)
        {
            ERosterPositionType candidateSlot = firstChoice;
            candidateSlot = this.FindRosterSlotOfWorstPlayerInSimilarSlot(candidateSlot, isOutfielder);
            if (this.IsPlayerBetterThanPersonCurrentlyInRosterSlot(byID, candidateSlot))
            {
                return candidateSlot;
            }
            if (secondChoice == ERosterPositionType.Inactive)
            {
                return result;
            }
            candidateSlot = secondChoice;
            candidateSlot = this.FindRosterSlotOfWorstPlayerInSimilarSlot(candidateSlot, isOutfielder);
            if (this.IsPlayerBetterThanPersonCurrentlyInRosterSlot(byID, candidateSlot))
            {
                return candidateSlot;
            }
            if (thirdChoice != ERosterPositionType.Inactive)
            {
                candidateSlot = thirdChoice;
                candidateSlot = this.FindRosterSlotOfWorstPlayerInSimilarSlot(candidateSlot, isOutfielder);
                if (this.IsPlayerBetterThanPersonCurrentlyInRosterSlot(byID, candidateSlot))
                {
                    result = candidateSlot;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Returns true when the player's OverallRating is strictly above that of the slot's occupant.
    /// On a tie it compares weighted sums, using Hitting + Power + 0.5 × Speed when playerData is a
    /// batter and Arm + Control + 1.5 × Stuff otherwise. With both rated 70 overall, a batter at
    /// 60/80/50 scores 165 and an occupant at 70/70/40 scores 160, so he is better. Equal sums
    /// return false, so an equal player never displaces anyone.
    /// </summary>
    private bool IsPlayerBetterThanPersonCurrentlyInRosterSlot(PlayerData playerData, ERosterPositionType rosterPos)
    {
        bool isBetter = false;
        int currentPlayerID = GetRosterPositionType(rosterPos);
        PlayerData currentPlayer = AppManager.instance.StorageManager.GetPlayerByID(currentPlayerID);
        if (playerData.OverallRating > currentPlayer.OverallRating)
        {
            return true;
        }
        if (playerData.OverallRating == currentPlayer.OverallRating)
        {
            if (playerData.IsBatter())
            {
                if (((float)playerData.HittingRating + (float)playerData.PowerRating + (float)playerData.SpeedRating * 0.5f) >
                    ((float)currentPlayer.HittingRating + (float)currentPlayer.PowerRating + (float)currentPlayer.SpeedRating * 0.5f))
                {
                    isBetter = true;
                }
            }
            else
            {
                if (((float)playerData.ArmRating + (float)playerData.ControlRating + (float)playerData.StuffRating * 1.5f) >
                    ((float)currentPlayer.ArmRating + (float)currentPlayer.ControlRating + (float)currentPlayer.StuffRating * 1.5f))
                {
                    isBetter = true;
                }
            }
        }
        return isBetter;
    }

    /// <summary>
    /// Widens a target slot to the weakest occupant of its group. It walks the group in order and
    /// moves on whenever the current weakest beats the next slot's occupant. The groups are the
    /// three outfield slots when the slot is LeftField and OutFlag is set, the three bench slots
    /// from Sub1, SP2 to SP5 from SP2, and both RP slots from RP1; any other slot comes back
    /// unchanged. Example: with SP2 to SP5 rated 70, 65, 72 and 60, SP2 beats SP3 and SP3 beats
    /// SP5, so SP5 is returned.
    /// </summary>
    private ERosterPositionType FindRosterSlotOfWorstPlayerInSimilarSlot(ERosterPositionType rosterPos, bool OutFlag)
    {
        int rosterPositionType;
        ERosterPositionType worstSlot = rosterPos;
        if (rosterPos == ERosterPositionType.LeftField && OutFlag)
        {
            rosterPositionType = GetRosterPositionType(ERosterPositionType.LeftField);
            PlayerData worstPlayer = AppManager.instance.StorageManager.GetPlayerByID(rosterPositionType);
            if (this.IsPlayerBetterThanPersonCurrentlyInRosterSlot(worstPlayer, ERosterPositionType.CenterField))
            {
                rosterPositionType = GetRosterPositionType(ERosterPositionType.CenterField);
                worstPlayer = AppManager.instance.StorageManager.GetPlayerByID(rosterPositionType);
                worstSlot = ERosterPositionType.CenterField;
            }
            // The last slot of a group needs no player update, because nothing is compared after
            // it.
            if (this.IsPlayerBetterThanPersonCurrentlyInRosterSlot(worstPlayer, ERosterPositionType.RightField))
            {
                worstSlot = ERosterPositionType.RightField;
            }
            return worstSlot;
        }
        if (rosterPos == ERosterPositionType.Sub1)
        {
            rosterPositionType = GetRosterPositionType(ERosterPositionType.Sub1);
            PlayerData worstPlayer = AppManager.instance.StorageManager.GetPlayerByID(rosterPositionType);
            if (this.IsPlayerBetterThanPersonCurrentlyInRosterSlot(worstPlayer, ERosterPositionType.Sub2))
            {
                rosterPositionType = GetRosterPositionType(ERosterPositionType.Sub2);
                worstPlayer = AppManager.instance.StorageManager.GetPlayerByID(rosterPositionType);
                worstSlot = ERosterPositionType.Sub2;
            }
            if (this.IsPlayerBetterThanPersonCurrentlyInRosterSlot(worstPlayer, ERosterPositionType.Sub3))
            {
                worstSlot = ERosterPositionType.Sub3;
            }
            return worstSlot;
        }
        if (rosterPos == ERosterPositionType.SP2)
        {
            rosterPositionType = GetRosterPositionType(ERosterPositionType.SP2);
            PlayerData worstPlayer = AppManager.instance.StorageManager.GetPlayerByID(rosterPositionType);
            worstSlot = ERosterPositionType.SP2;
            if (this.IsPlayerBetterThanPersonCurrentlyInRosterSlot(worstPlayer, ERosterPositionType.SP3))
            {
                rosterPositionType = GetRosterPositionType(ERosterPositionType.SP3);
                worstPlayer = AppManager.instance.StorageManager.GetPlayerByID(rosterPositionType);
                worstSlot = ERosterPositionType.SP3;
            }
            if (this.IsPlayerBetterThanPersonCurrentlyInRosterSlot(worstPlayer, ERosterPositionType.SP4))
            {
                rosterPositionType = GetRosterPositionType(ERosterPositionType.SP4);
                worstPlayer = AppManager.instance.StorageManager.GetPlayerByID(rosterPositionType);
                worstSlot = ERosterPositionType.SP4;
            }
            if (this.IsPlayerBetterThanPersonCurrentlyInRosterSlot(worstPlayer, ERosterPositionType.SP5))
            {
                worstSlot = ERosterPositionType.SP5;
            }
            return worstSlot;
        }
        if (rosterPos == ERosterPositionType.RP1)
        {
            rosterPositionType = GetRosterPositionType(ERosterPositionType.RP1);
            PlayerData worstPlayer = AppManager.instance.StorageManager.GetPlayerByID(rosterPositionType);
            worstSlot = ERosterPositionType.RP1;
            if (this.IsPlayerBetterThanPersonCurrentlyInRosterSlot(worstPlayer, ERosterPositionType.RP2))
            {
                worstSlot = ERosterPositionType.RP2;
            }
        }
        return worstSlot;
    }


    /// <summary>
    /// Places a new player and then places again each player he displaces. Every step swaps the
    /// current player into the chosen slot, sends the occupant to the inactive list, and asks where
    /// that occupant fits, starting from the slot he lost. rosterPosPlaced reports only the first
    /// slot chosen, or Inactive, and the return value tells whether any step ran. Example: a
    /// starter who outrates SP1 takes SP1. The old ace then takes the weakest of SP2 to SP5 if he
    /// beats that player, and the pitcher bumped from there gets no choice, which ends the loop.
    /// </summary>
    public bool ReorganizeNewlyAcquiredPlayerOntoRosterAsMakesSense(int strID, out ERosterPositionType rosterPosPlaced)
    {
        bool placed = false;
        ERosterPositionType mostReasonableRosterSlotForPlayer = this.GetMostReasonableRosterSlotForPlayer(strID, ERosterPositionType.Inactive);
        rosterPosPlaced = mostReasonableRosterSlotForPlayer;
        while (mostReasonableRosterSlotForPlayer != ERosterPositionType.Inactive)
        {
            // The occupant's ID has to be read before the swap overwrites the slot, or the next
            // step could not tell who was displaced.
            int displacedID = this.GetRosterPositionType(mostReasonableRosterSlotForPlayer);
            this.SwapWithInactive(strID, mostReasonableRosterSlotForPlayer);
            strID = displacedID;
            ERosterPositionType previousSlot = mostReasonableRosterSlotForPlayer;
            placed = true;
            mostReasonableRosterSlotForPlayer = this.GetMostReasonableRosterSlotForPlayer(strID, previousSlot);
        }
        return placed;
    }

    /// <summary>
    /// Overwrites a slot's ID without touching the inactive lists and without checking eligibility.
    /// Inactive, or any value not listed, changes nothing.
    /// </summary>
    public void SetRosterPositionPlayer(int id, ERosterPositionType rosterPos)
    {
        switch (rosterPos)
        {
            case ERosterPositionType.Catcher:
                {
                    Catcher = id;
                    break;
                }
            case ERosterPositionType.FirstBase:
                {
                    FirstBase = id;
                    break;
                }
            case ERosterPositionType.SecondBase:
                {
                    SecondBase = id;
                    break;
                }
            case ERosterPositionType.ThirdBase:
                {
                    ThirdBase = id;
                    break;
                }
            case ERosterPositionType.Shortstop:
                {
                    Shortstop = id;
                    break;
                }
            case ERosterPositionType.LeftField:
                {
                    LeftField = id;
                    break;
                }
            case ERosterPositionType.CenterField:
                {
                    CenterField = id;
                    break;
                }
            case ERosterPositionType.RightField:
                {
                    RightField = id;
                    break;
                }
            case ERosterPositionType.DesignatedHitter:
                {
                    DesignatedHitter = id;
                    break;
                }
            case ERosterPositionType.SP1:
                {
                    SP1 = id;
                    break;
                }
            case ERosterPositionType.SP2:
                {
                    SP2 = id;
                    break;
                }
            case ERosterPositionType.SP3:
                {
                    SP3 = id;
                    break;
                }
            case ERosterPositionType.SP4:
                {
                    SP4 = id;
                    break;
                }
            case ERosterPositionType.SP5:
                {
                    SP5 = id;
                    break;
                }
            case ERosterPositionType.Sub1:
                {
                    Sub1 = id;
                    break;
                }
            case ERosterPositionType.Sub2:
                {
                    Sub2 = id;
                    break;
                }
            case ERosterPositionType.Sub3:
                {
                    Sub3 = id;
                    break;
                }
            case ERosterPositionType.LongRelief:
                {
                    LongRelief = id;
                    break;
                }
            case ERosterPositionType.RP1:
                {
                    RP1 = id;
                    break;
                }
            case ERosterPositionType.RP2:
                {
                    RP2 = id;
                    break;
                }
            case ERosterPositionType.SetupMan:
                {
                    SetupMan = id;
                    break;
                }
            case ERosterPositionType.Closer:
                {
                    Closer = id;
                    break;
                }
        }
    }

    /// <summary>
    /// Moves an inactive player into a slot only when his position fits that slot. A failed check
    /// leaves both the slot and the inactive lists unchanged.
    /// </summary>
    public void SwapWithInactive(int inactivePlayerId, ERosterPositionType rosterPos)
    {
        if (this.ValidateInactiveSwap(inactivePlayerId, rosterPos))
        {
            // The occupant is added to the inactive list before SetRosterPositionPlayer runs,
            // because reading the slot after that call would return the incoming player's ID.
            AppManager.instance.StoreManager.myTeamData.AddInactivePlayer(this.GetRosterPositionType(rosterPos));
            AppManager.instance.StoreManager.myTeamData.RemoveInactivePlayer(inactivePlayerId);
            this.SetRosterPositionPlayer(inactivePlayerId, rosterPos);
        }
    }

    /// <summary>
    /// Treats the player's PlayerPosition as a bit flag and the slot's entry in
    /// GlobeData.RosterPositionNum, indexed by the slot's enum value, as a mask of accepted
    /// positions. The player fits when the flag and the mask share any bit. The ID must resolve to
    /// a player.
    /// </summary>
    public bool ValidateInactiveSwap(int inactivePlayerId, ERosterPositionType rosterPos)
    {
        PlayerData playerByID = AppManager.instance.StorageManager.GetPlayerByID(inactivePlayerId);
        int positionMask = GlobeData.RosterPositionNum[(int)rosterPos];
        if (((int)playerByID.PlayerPosition & positionMask) == 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Allows two slots to trade occupants only when each occupant's position shares a bit with the
    /// other slot's mask. A fit in one direction alone returns false.
    /// </summary>
    public bool ValidateSwap(ERosterPositionType pos1, ERosterPositionType pos2)
    {
        PlayerData firstPlayer = AppManager.instance.StorageManager.GetPlayerByID(this.GetRosterPositionType(pos1));
        PlayerData secondPlayer = AppManager.instance.StorageManager.GetPlayerByID(this.GetRosterPositionType(pos2));
        int secondMask = GlobeData.RosterPositionNum[(int)pos2];
        int firstMask = GlobeData.RosterPositionNum[(int)pos1];
        if (((int)firstPlayer.PlayerPosition & secondMask) == 0 || ((int)secondPlayer.PlayerPosition & firstMask) == 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// For a roster slot, it collects the IDs in every other slot whose occupant could trade places
    /// both ways, followed by every inactive batter and pitcher whose position fits the slot. For
    /// Inactive, it instead collects the IDs held in every slot the given inactive player fits, and
    /// that is the only case that reads strInactivePlayerID.
    /// </summary>
    public List<int> GetListOfPlayerIDsEligibleToSwapIntoThisPlayersRosterSlot(ERosterPositionType rosterPos, int strInactivePlayerID)
    {
        bool isRosterSlot;
        List<int> eligibleIDs = new List<int>();
        if (rosterPos == ERosterPositionType.Inactive)
        {
            isRosterSlot = false;
        }
        else
        {
            isRosterSlot = true;
        }

        ERosterPositionType slot = ERosterPositionType.Catcher;
        // The scan covers enum values 0 to 21, the same range the rating averages treat as the
        // twelve batting and ten pitching slots.
        while ((int)slot < 22)
        {
            if (slot != rosterPos)
            {
                bool canSwap = false;
                if (isRosterSlot)
                {
                    canSwap = this.ValidateSwap(slot, rosterPos);
                }
                else
                {
                    canSwap = this.ValidateInactiveSwap(strInactivePlayerID, slot);
                }
                if (canSwap)
                {
                    int rosterPositionType = this.GetRosterPositionType(slot);
                    eligibleIDs.Add(rosterPositionType);
                }
            }
            slot = slot + 1;
        }
        if (isRosterSlot)
        {
            // Both inactive lists are checked against the same slot mask, so the mask alone
            // decides whether a batter or a pitcher is offered.
            int count = AppManager.instance.StoreManager.myTeamData.inactiveBatter.Count;
            for (int i = 0; i < count; i++)
            {
                int batterID = AppManager.instance.StoreManager.myTeamData.inactiveBatter[i];
                if (this.ValidateInactiveSwap(batterID, rosterPos))
                {
                    eligibleIDs.Add(batterID);
                }
            }
            count = AppManager.instance.StoreManager.myTeamData.inactivePitcher.Count;
            for (int j = 0; j < count; j++)
            {
                int pitcherID = AppManager.instance.StoreManager.myTeamData.inactivePitcher[j];
                if (this.ValidateInactiveSwap(pitcherID, rosterPos))
                {
                    eligibleIDs.Add(pitcherID);
                }
            }
        }
        return eligibleIDs;
    }

    /// <summary>
    /// Scans slots 0 to 21 in enum order and returns the first one holding the ID, or Inactive when
    /// no slot holds it.
    /// </summary>
    public ERosterPositionType GetPosition(int id)
    {
        ERosterPositionType slot = ERosterPositionType.Catcher;
        while ((int)slot < 22)
        {
            if (this.GetRosterPositionType(slot) == id)
            {
                return slot;
            }
            slot = slot + 1;
        }
        return ERosterPositionType.Inactive;
    }

    /// <summary>
    /// Tidies a roster in two passes. The first compares SP1 with the slots at enum values 12 to 16
    /// in turn and swaps whenever that slot's player is rated higher, so SP1 ends up with the best
    /// of them while the rest stay unsorted. If SP1 holds a 60 and the others hold 75, 70, 80 and
    /// 65, SP1 takes the 75 and then the 80, and the 60 and 75 are left where those came from. The
    /// second pass offers each slot at values 0 to 8 the bench players at 9 to 11.
    /// </summary>
    public void InitAdjust()
    {
        for (int i = 0; i < 5; i++)
        {
            // SP1 is read again on every pass, because an earlier swap may have put a different
            // player there.
            int aceID = this.SP1;
            int aceRating = AppManager.instance.StorageManager.GetPlayerByID(aceID).OverallRating;
            int starterID = this.GetRosterPositionType((ERosterPositionType)(i + 12));
            int starterRating = AppManager.instance.StorageManager.GetPlayerByID(starterID).OverallRating;
            if (aceRating < starterRating)
            {
                this.SetRosterPositionPlayer(starterID, ERosterPositionType.SP1);
                this.SetRosterPositionPlayer(aceID, (ERosterPositionType)(i + 12));
            }
        }
        for (int j = 0; j < 9; j++)
        {
            for (int k = 0; k < 3; k++)
            {
                // Both IDs are read again on each pass, since a swap may already have changed
                // either slot. A fielder sent to the bench can therefore move back into a later
                // fielding slot if he is rated higher than its player.
                int fielderID = this.GetRosterPositionType((ERosterPositionType)j);
                int fielderRating = AppManager.instance.StorageManager.GetPlayerByID(fielderID).OverallRating;
                int subID = this.GetRosterPositionType((ERosterPositionType)(k + 9));
                int subRating = AppManager.instance.StorageManager.GetPlayerByID(subID).OverallRating;
                // A bench player takes the field only when he is rated higher and ValidateSwap
                // confirms that each player fits the other's slot.
                if (fielderRating < subRating && this.ValidateSwap((ERosterPositionType)j, (ERosterPositionType)(k + 9)))
                {
                    this.SetRosterPositionPlayer(subID, (ERosterPositionType)j);
                    this.SetRosterPositionPlayer(fielderID, (ERosterPositionType)(k + 9));
                }
            }
        }
    }
}
