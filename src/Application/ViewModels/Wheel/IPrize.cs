/*
 * Defines three prize rarity levels and a contract for prizes that can be granted, shown in the
 * UI, animated and copied.
 */
using System;
using UnityEngine;

[Serializable]
public enum PrizeRarity
{
    Common = 1,
    Moderate = 2,
    Rare = 3
}

public interface IPrize
{
    PrizeRarity PrizeRarity
    {
        get;
    }

    IPrize GivePlayerPrize();
    void DoMessageActions();
    void AddToUi(GameObject obj);
    bool HasAlreadyGotPrize();
    float StartWheelIconAnimation();
    IPrize Copy();
}
