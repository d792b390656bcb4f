/*
 * Holds the player's progress in static fields and keeps it in PlayerPrefs. LoadGameSettings reads
 * each stored key back into its field, and SaveGameSettings writes the same keys and flushes them.
 * The shop methods check coin against a price, deduct it, raise an item count or upgrade rank, and
 * save at once, so a purchase outlasts a restart. Ranks also set the power-up durations and the
 * next upgrade price. The mystery box methods draw a random reward and return an index that
 * MysteryBoxOpen uses to pick what to display.
 */
using UnityEngine;

public class Game : MonoBehaviour
{
    public enum GameState
    {
        None,
        Start,
        Playing,
        Pause,
        GameOver,
    }
    /// <summary>
    /// Shared across scripts; SwipeControl reads it to decide whether a press starts the game or
    /// steers the player.
    /// </summary>
    static public GameState gameState = GameState.None;

    /// <summary>
    /// Deletes every PlayerPrefs key, then zeroes bestScore and saves; every other static field is
    /// written back with whatever value it holds in memory.
    /// </summary>
    public static void Reset()
    {
        PlayerPrefs.DeleteAll();
        bestScore = 0;
        SaveGameSettings();
    }

    /// <summary>
    /// score, totalCoin and JetpackPowerCount are not among the keys read by LoadGameSettings or
    /// written by SaveGameSettings.
    /// </summary>
    static public int score = 0;
    static public int bestScore = 0;
    static public int totalCoin = 0;
    static public int boostPowerCount = 0;
    static public int MegnetPowerCount = 0;
    static public int JetpackPowerCount = 0;
    /// <summary>
    /// Spendable balance that every purchase checks and deducts from, stored under the "Game Coin"
    /// key.
    /// </summary>
    static public int coin = 0;

    /// <summary>
    /// PurchaseUpgradeItem raises each rank one step at a time and stops at 5; the rank sets both
    /// the power-up duration and the next upgrade price.
    /// </summary>
    static public int jetPackRank = 0;
    static public int superSneakersRank = 0;
    static public int coinMagnetsRank = 0;
    static public int multiplier2XRank = 0;
    static public int multiplier5XRank = 0;

    static public int hoverBoardCount = 0;
    static public int headStartCount = 0;
    static public int mysteryboxCount = 0;
    static public int supermysteryboxCount = 0;

    static public int gettingMysteryBox = 0;
    static public int gettingSuperMysteryBox = 0;

    /// <summary>
    /// Each field's current value is the default, so a missing key leaves the field unchanged; key
    /// strings must match SaveGameSettings exactly or values will not round-trip.
    /// </summary>
    internal static void LoadGameSettings()
    {
        bestScore = PlayerPrefs.GetInt("Best Score", bestScore);
        boostPowerCount = PlayerPrefs.GetInt("Boost Power", boostPowerCount);
        MegnetPowerCount = PlayerPrefs.GetInt("Megnet Power", MegnetPowerCount);
        coin = PlayerPrefs.GetInt("Game Coin", coin);

        jetPackRank = PlayerPrefs.GetInt("JetPackRank", jetPackRank);
        superSneakersRank = PlayerPrefs.GetInt("SuperSneakersRank", superSneakersRank);
        coinMagnetsRank = PlayerPrefs.GetInt("CoinMagnetsRank", coinMagnetsRank);
        multiplier2XRank = PlayerPrefs.GetInt("MultiPlayer2XRank", multiplier2XRank);
        multiplier5XRank = PlayerPrefs.GetInt("MultiPlayer5XRank", multiplier5XRank);

        mysteryboxCount = PlayerPrefs.GetInt("MysteryBox", mysteryboxCount);
        supermysteryboxCount = PlayerPrefs.GetInt("SuperMysteryBox", supermysteryboxCount);
        hoverBoardCount = PlayerPrefs.GetInt("HoverBoard", hoverBoardCount);
        headStartCount = PlayerPrefs.GetInt("HeadStart", headStartCount);
    }


    //Saves the Game data.
    internal static void SaveGameSettings()
    {
        PlayerPrefs.SetInt("Best Score", bestScore);
        PlayerPrefs.SetInt("Boost Power", boostPowerCount);
        PlayerPrefs.SetInt("Megnet Power", MegnetPowerCount);

        PlayerPrefs.SetInt("Game Coin", coin);

        PlayerPrefs.SetInt("JetPackRank", jetPackRank);
        PlayerPrefs.SetInt("SuperSneakersRank", superSneakersRank);
        PlayerPrefs.SetInt("CoinMagnetsRank", coinMagnetsRank);
        PlayerPrefs.SetInt("MultiPlayer2XRank", multiplier2XRank);
        PlayerPrefs.SetInt("MultiPlayer5XRank", multiplier5XRank);

        PlayerPrefs.SetInt("MysteryBox", mysteryboxCount);
        PlayerPrefs.SetInt("SuperMysteryBox", supermysteryboxCount);
        PlayerPrefs.SetInt("HoverBoard", hoverBoardCount);
        PlayerPrefs.SetInt("HeadStart", headStartCount);

        // SetInt only stages values; this call writes them all to storage at once.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Duration is 7 plus 5 per rank: rank 0 gives 7, rank 3 gives 7 + 15 = 22, rank 5 gives 32; a
    /// negative rank skips the bonus and also gives 7.
    /// </summary>
    internal static float GetJetPackUseTime()
    {
        int rank = Game.jetPackRank;
        int baseTime = 7;
        if (rank >= 1)
        {
            
            baseTime += 5 * rank;
        }

        return baseTime;
    }

    /// <summary>
    /// Same 7 + 5 × rank rule, applied to superSneakersRank.
    /// </summary>
    internal static float GetSuperSneakersUseTime()
    {
        int rank = superSneakersRank;
        int baseTime = 7;
        if (rank >= 1)
        {
            baseTime += 5 * rank;
        }

        return baseTime;
    }

    /// <summary>
    /// Same 7 + 5 × rank rule, applied to coinMagnetsRank.
    /// </summary>
    internal static float GetMagnetUseTime()
    {
        int rank = coinMagnetsRank;
        int baseTime = 7;
        if (rank >= 1)
        {
            baseTime += 5 * rank;
        }

        return baseTime;
    
    }

    /// <summary>
    /// Same 7 + 5 × rank rule, applied to multiplier2XRank.
    /// </summary>
    internal static float GetMultiplier2XUseTime()
    {
        int rank = multiplier2XRank;
        int baseTime = 7;
        if (rank >= 1)
        {
            baseTime += 5 * rank;
        }

        return baseTime;
    }

    /// <summary>
    /// Same 7 + 5 × rank rule, applied to multiplier5XRank.
    /// </summary>
    internal static float GetMultiplier5XUseTime()
    {
        int rank = multiplier5XRank;
        int baseTime = 7;
        if (rank >= 1)
        {
            baseTime += 5 * rank;
        }

        return baseTime;
    }

    /// <summary>
    /// Fixed price of 300 coins, equal to the hoverboard price in GetSingleUserItemPrice; with
    /// fewer coins nothing changes and false is returned.
    /// </summary>
    internal static bool PurchaseHoverBoard()
    {
        bool isSuccess = false;
        if (Game.coin >= 300)
        {
            Game.coin -= 300;

            Game.hoverBoardCount++;
            Game.SaveGameSettings();
            isSuccess = true;
        }
        return isSuccess;
    }

    public enum SingleUserItem
    {
        hoverboard,
        megaheadstart,
        mysterybox,
        supermysterybox
    }
    /// <summary>
    /// Coins are deducted before the item is granted. A mystery box purchase saves inside
    /// GetMysteryBox and again below, both times with the coins already taken. When the balance is
    /// short, nothing changes and false is returned.
    /// </summary>
    internal static bool PurchaseSingleUseItem(SingleUserItem item_type)
    {
        int itemPrice = GetSingleUserItemPrice(item_type);
        if (Game.coin >= itemPrice)
        {
            Game.coin -= itemPrice;

            if (item_type == SingleUserItem.hoverboard)
            {
                Game.hoverBoardCount++;
            }
            else if (item_type == SingleUserItem.megaheadstart)
            {
                Game.headStartCount++;
            }
            else if (item_type == SingleUserItem.mysterybox)
            {
                GetMysteryBox();
            }
            else if(item_type == SingleUserItem.supermysterybox)
            {
                GetSuperMysteryBox();
            }
            Game.SaveGameSettings();
            return true;
        }
        return false;
    }

    /// <summary>
    /// A value outside the four cases falls through to a price of 0.
    /// </summary>
    internal static int GetSingleUserItemPrice(SingleUserItem item_type)
    {
        switch (item_type)
        {
            case SingleUserItem.hoverboard:
                return 300;
            case SingleUserItem.megaheadstart:
                return 2000;
            case SingleUserItem.mysterybox:
                return 1500;
            case SingleUserItem.supermysterybox:
                return 5000;
        }
        return 0;
    }

    public enum UpgradesItem
    {
        jetpack,
        supersneakers,
        coinmagnet,
        multiplier2x,
        multiplier5x
    }

    /// <summary>
    /// The price follows the current rank: rank 0 costs 500, rank 2 costs 3000 and rank 4 costs
    /// 10000. Rank 5 or more is clamped to the last entry, also 10000.
    /// </summary>
    internal static int GetUpgradeItemPrice(UpgradesItem item_type)
    {
        int[] priceArray = { 500, 1500, 3000, 5000, 10000 };
        int itemPrice = 0;
        if (item_type == UpgradesItem.jetpack)
        {
            if (Game.jetPackRank >= 5)
            {
                itemPrice = priceArray[4];
            }
            else
            {
                itemPrice = priceArray[Game.jetPackRank];
            }
        }
        else if (item_type == UpgradesItem.supersneakers)
        {
            if (Game.superSneakersRank >= 5)
            {
                itemPrice = priceArray[4];
            }
            else
            {
                itemPrice =  priceArray[Game.superSneakersRank];
            }
        }
        else if (item_type == UpgradesItem.coinmagnet)
        {
            if (Game.coinMagnetsRank >= 5)
            {
                itemPrice = priceArray[4];
            }
            else
            {
                itemPrice = priceArray[Game.coinMagnetsRank];
            }
        }
        else if (item_type == UpgradesItem.multiplier2x)
        {
            if (Game.multiplier2XRank >= 5)
            {
                itemPrice = priceArray[4];
            }
            else
            {
                itemPrice = priceArray[Game.multiplier2XRank];
            }
        }
        else if (item_type == UpgradesItem.multiplier5x)
        {
            if (Game.multiplier5XRank >= 5)
            {
                itemPrice = priceArray[4];
            }
            else
            {
                itemPrice = priceArray[Game.multiplier5XRank];
            }
        }
        return itemPrice;
    }

    /// <summary>
    /// An enum value outside the five cases gives rank 0.
    /// </summary>
    internal static int GetUpgradeItemRank(UpgradesItem item_type)
    {
        int rank = 0;
        if (item_type == UpgradesItem.jetpack)
        {
            rank = Game.jetPackRank;
        }
        else if (item_type == UpgradesItem.supersneakers)
        {
            rank = Game.superSneakersRank;
        }
        else if (item_type == UpgradesItem.coinmagnet)
        {
            rank = Game.coinMagnetsRank;
        }
        else if (item_type == UpgradesItem.multiplier2x)
        {
            rank = Game.multiplier2XRank;
        }
        else if (item_type == UpgradesItem.multiplier5x)
        {
            rank = Game.multiplier5XRank;
        }
        return rank;
    }

    /// <summary>
    /// Unknown enum values are ignored; there is no range check and no save here, so callers save
    /// afterwards.
    /// </summary>
    internal static void SetUpgradeItemRank(UpgradesItem item_type, int rank)
    {
        if (item_type == UpgradesItem.jetpack)
        {
            Game.jetPackRank = rank;
        }
        else if (item_type == UpgradesItem.supersneakers)
        {
            Game.superSneakersRank = rank;
        }
        else if (item_type == UpgradesItem.coinmagnet)
        {
            Game.coinMagnetsRank = rank;
        }
        else if (item_type == UpgradesItem.multiplier2x)
        {
            Game.multiplier2XRank = rank;
        }
        else if (item_type == UpgradesItem.multiplier5x)
        {
            Game.multiplier5XRank = rank;
        }
    }

    /// <summary>
    /// A rank of 5 returns false before any coin is spent. Going from rank 0 to 5 costs 500 + 1500
    /// + 3000 + 5000 + 10000 = 20000 coins in total.
    /// </summary>
    internal static bool PurchaseUpgradeItem(UpgradesItem item_type)
    {
        int itemPrice = GetUpgradeItemPrice(item_type);
        int rank = GetUpgradeItemRank(item_type);
        if (rank == 5)
            return false;
        if (Game.coin >= itemPrice)
        {
            Game.coin -= itemPrice;
            SetUpgradeItemRank(item_type, rank + 1);
            Game.SaveGameSettings();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Adds one box and saves at once; PurchaseSingleUseItem relies on this for mystery box
    /// purchases.
    /// </summary>
    public static void GetMysteryBox()
    {
        mysteryboxCount++;
        Debug.Log(mysteryboxCount.ToString());
        Game.SaveGameSettings();
    }

    public static void GetSuperMysteryBox()
    {
        supermysteryboxCount++;
        Game.SaveGameSettings();
    }

    /// <summary>
    /// Consumes one regular box, with the count floored at 0, and grants a random reward. type runs
    /// from 0 to 99, so type % 3 gives coins 34 times in 100 and hoverboards or head starts 33
    /// times each. Integer Random.Range excludes its upper bound: coins 300 to 999, hoverboards 1
    /// to 4, head starts 1 to 2. The returned 0, 1 or 2, together with count, drives
    /// MysteryBoxOpen's display.
    /// </summary>
    public static int OpenMysteryBox(out int count)
    {
        count = 0;
        int type = Random.Range(0, 100);
        Game.mysteryboxCount--;
        if (Game.mysteryboxCount < 0)
        {
            Game.mysteryboxCount = 0;
        }
        if (type % 3 == 0)
        {
            count = Random.Range(300, 1000);
            Game.coin += count;
            Game.SaveGameSettings();
        }
        else if (type % 3 == 1)
        {
            count = Random.Range(1, 5);
            Game.hoverBoardCount += count;
            Game.SaveGameSettings();
        }
        else if (type % 3 == 2)
        {
            count = Random.Range(1, 3);
            Game.headStartCount += count;
            Game.SaveGameSettings();
        }
        return type % 3;
    }
    /// <summary>
    /// Same draw as OpenMysteryBox, applied to the super box count with larger ranges: coins 600 to
    /// 2999, hoverboards 3 to 9, head starts 1 to 5.
    /// </summary>
    public static int OpenSuperMysteryBox(out int count)
    {
        count = 0;
        int type = Random.Range(0, 100);
        Game.supermysteryboxCount--;
        if (Game.supermysteryboxCount < 0)
        {
            Game.supermysteryboxCount = 0;
        }
        if (type % 3 == 0)
        {
            count = Random.Range(600, 3000);
            Game.coin += count;
            Game.SaveGameSettings();
        }
        else if (type % 3 == 1)
        {
            count = Random.Range(3, 10);
            Game.hoverBoardCount += count;
            Game.SaveGameSettings();
        }
        else if (type % 3 == 2)
        {
            count = Random.Range(1, 6);
            Game.headStartCount += count;
            Game.SaveGameSettings();
        }
        return type % 3;
    }
}
