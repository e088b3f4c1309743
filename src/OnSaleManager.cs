/*
 * The on-sale offer panel of the menu, shown or hidden by the menu: a bow at half its price for
 * as long as the offer lasts (GameVar's OnSale members), its time left in MenuScene.textOnSaleTime.
 * Buying takes the coins, gives the bow and closes the panel; a bow already owned is not sold.
 */
using UnityEngine;

public class OnSaleManager : MonoBehaviour, OnButtonClickListener
{
    public UILabel textName;
    public UILabel textPrice;
    public GameObject buttonBuy;
    public GameObject buttonClose;

    const int BUTTON_BUY = 0;
    const int BUTTON_CLOSE = 1;

    void Awake()
    {
        GameHelper.InitButtonClickListener(buttonBuy, BUTTON_BUY, this);
        GameHelper.InitButtonClickListener(buttonClose, BUTTON_CLOSE, this);
    }

    public void Show(bool visible)
    {
        if (!visible)
        {
            GameHelper.DismissDialog(gameObject);
            return;
        }
        gameObject.SetActiveRecursively(true);
        int bow = GameVar.GetOnSaleBowIndex();
        textName.text = Var.bowNames[bow];
        textPrice.text = "" + Price(bow);
        buttonBuy.SetActiveRecursively(GameVar.GetTimeOnSaleLeft() > 0 && !GameVar.GetBowsBuyStatus(bow));
        ShowTimeLeft();
    }

    void Update()
    {
        ShowTimeLeft();
    }

    void ShowTimeLeft()
    {
        long left = GameVar.GetTimeOnSaleLeft();
        if (left < 0)
        {
            left = 0;
        }
        MenuScene.Instance().textOnSaleTime.text = string.Format("{0:00}:{1:00}:{2:00}", left / 3600, left / 60 % 60, left % 60);
    }

    int Price(int bow)
    {
        return Var.bowPrices[bow] / 2;
    }

    public void OnButtonClick(int buttonId)
    {
        if (buttonId == BUTTON_BUY)
        {
            int bow = GameVar.GetOnSaleBowIndex();
            int price = Price(bow);
            if (GameVar.GetTimeOnSaleLeft() <= 0 || GameVar.GetBowsBuyStatus(bow) || GameVar.GetUserCoins() < price)
            {
                return;
            }
            GameVar.ShoppingBuy(0, bow, price);
            GameVar.SetOnSaleBuyCount(GameVar.GetOnSaleBuyCount() + 1);
            Platform.FlurryLogEvent(Var.EVENT_ONSALE_BUY);
        }
        GameHelper.DismissDialog(gameObject);
    }
}
