/*
 * Holds the string keys passed to UIManager.ShowPanel and HidePanel; the string value, not the
 * constant's name, identifies a panel, so changing a value changes which panel is looked up.
 */
using UnityEngine;

public class PanelNames
{
    public const string MainPanel = "MainPanel";
    public const string ShopPanel = "ShopPanel";
    public const string UpgradeMaxPanel = "UpgradeMaxPanel";
    /// <summary>
    /// Several values differ from their names, as GameRun maps to "GameRunPanel" and Resurrection
    /// to "ResurrectPanel"; callers must use the constant rather than retype the text.
    /// </summary>
    public const string GameRun = "GameRunPanel";
    /// <summary>
    /// PauseUI.Name repeats this value as its own constant, so both must change together.
    /// </summary>
    public const string GamePause = "GamePausePanel";
    public const string Resurrection = "ResurrectPanel";
    public const string GameOver = "GameOverPanel";
    
    public const string UnlockRole = "UnlockRolePanel";
    public const string AboutPanel = "AboutPanel";
    public const string HelpPanel = "HelpPanel";
    public const string LoadGameScene = "LoadGameScenePanel";
    public const string ChargePanel = "ChargePanel";
    public const string ExitGame = "ExitGamePanel";
    public const string TutorialPanel = "TutorialPanel";
    public const string SevenDayReward = "SevenDayReward";
    public const string BackMainPanel = "BackMainPanel";
    public const string UseGamePropsPanel = "UseGamePropsPanel";
    public const string StorePanel = "StorePanel";
    public const string RankPanel = "RankPanel";
    /// <summary>
    /// NoNetworkAlertViewUI passes this constant while NetworkAlert passes the same text as a
    /// literal, so a change here must also be made there.
    /// </summary>
    public const string NoNetworkAlertView = "NoNetworkAlertView";
    public const string ExchangePanel = "ExchangePanel";
    public const string ActivityPanel = "ActivityPanel";
    public const string LotteryPanel = "LotteryPanel";
    public const string InputCodeView = "InputCodeView";
    public const string PopAdPanel = "PopAdPanel";
    public const string GifPanel = "GifPanel";
    public const string SkipCGPanel = "SkipCGPanel";
    public const string UpdateNicknamePanel = "UpdateNicknamePanel";
    /// <summary>
    /// The 6 and 12 variants are separate panels with separate keys.
    /// </summary>
    public const string BuyDiamondTipOnResurrection6 = "BuyDiamondTipOnResurrection6Panel";
    public const string BuyDiamondTipOnResurrection12 = "BuyDiamondTipOnResurrection12Panel";
    public const string ToyExchangePanel = "ToyExchangePanel";
    public const string RideChoosePanel = "RideChoosePanel";  
    public const string LoadingAllPetAssetPanel = "LoadingAllPetAssetPanel";
    public const string GiftCMPayMonthlyInfoPanel = "GiftCMPayMonthlyInfoPanel";
    public const string DialogUI_MonthGiftPanel = "DialogUI_MonthGiftPanel";
    public const string GiftCMPayMonthlyPanel = "GiftCMPayMonthlyPanel";
    public const string GiftCUPayMonthlyInfoPanel = "GiftCUPayMonthlyInfoPanel";
    public const string GiftCUPayMonthlyPanel = "GiftCUPayMonthlyPanel";
}
