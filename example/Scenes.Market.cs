// The market view inside Start_Main (menu_Button_Manager.marketObj / marketUI switch it on and off).
// The menu turns its main camera to (5.74, 7.5, -0.67) facing yaw -135.34 for the market; the items
// stand in a row (purchaseSingleObj.right) whose first one is in that camera's line of sight, and
// marketManager slides the row so the chosen one comes there. Place it under a parent at the origin.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static partial void MarketHook(GameObject marketView, GameObject marketUI) => MarketView(marketView.transform, marketUI.transform);

    /// <summary>The market: its root holds marketManager and the items; its labels, buttons and confirmation dialogue go under ui (or its own child "Market_UI").</summary>
    public static GameObject MarketView(Transform parent, Transform ui = null)
    {
        GameObject market = Go("Market", parent);
        marketManager m = market.AddComponent<marketManager>();
        Transform row = Go("Purchasables", market.transform).transform;
        row.localPosition = new Vector3(0.117f, 7.5f, -6.36f);   // 8 units along the market camera's view
        row.localEulerAngles = new Vector3(0, 155.22f, 0);       // right = -(0.91, 0, 0.42), the way the row slides
        m.purchaseSingleObj = row;
        m.AllPurchasables = new GameObject[31];
        for (int i = 0; i < m.AllPurchasables.Length; i++)
        {
            GameObject item = Go("Purchasable_" + i, row, typeof(BoxCollider), typeof(Rotate));
            item.tag = "Interact";
            item.GetComponent<BoxCollider>().size = Vector3.one * 0.8f;   // enlarged, still clear of the camera's line past it
            m.AllPurchasables[i] = item;
        }

        ui = ui ?? Go("Market_UI", market.transform, typeof(RectTransform)).transform;
        m.CoinsText = Label("Coins", ui);
        m.TitleText = Label("Title", ui);
        m.DescriptionText = Label("Description", ui);
        m.prizeText = Label("Price", ui);
        m.br_Panel = Go("BR_Panel", ui, typeof(RectTransform));
        Transform br = m.br_Panel.transform;
        m.CurrentLevel = Label("Current_Level", br);
        m.LevelText = Label("Level", br);
        m.Text_Mod = Label("Text_Mod", br);
        m.currentValue = Label("Current_Value", br);
        m.Text_Mod2 = Label("Text_Mod2", br);
        m.upgradedVal = Label("Upgraded_Value", br);
        m.heroDesc = Go("Hero_Desc", ui, typeof(RectTransform));
        m.heroDescText = Label("Hero_Text", m.heroDesc.transform);
        m.buyButtonLabel = Button("Buy", m.Purchase, ui).GetComponentInChildren<Text>();
        Button("Coin_Store", m.OpenCoinStore, ui);

        m.confirmationDialogue = Go("Confirmation", ui, typeof(RectTransform));
        Transform dialogue = m.confirmationDialogue.transform;
        Label("Mod_Text", dialogue);
        Button yes = Button("Yes", m.ActualPurchasing, dialogue);
        yes.onClick.AddListener(m.HideConfirmationDialogue);
        Button("No", m.HideConfirmationDialogue, dialogue);
        m.confirmationDialogue.SetActive(false);
        return market;
    }
}
