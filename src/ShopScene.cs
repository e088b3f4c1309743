/*
 * Runs the equipment shop screen, which has four panels: bow, arrow, parts and character. Each
 * panel pairs an ArrowTypeChanger preview with an EquipManager detail panel, and one shared
 * Buy/Equip button pair shows whether the selected item is owned. Awake caches the managers and
 * gives each button an integer id, which OnButtonClick routes. OnEnable restores any tab and
 * indices left in GameHelper's static fields, then selects a tab; that runs PanelShow and the
 * matching Show* method. Buying and equipping go through GameVar, and the Show* method then runs
 * again to redraw the buttons from the stored state.
 */
using UnityEngine;



    public class ShopScene : MonoBehaviour, OnButtonClickListener
    {
        /// <summary>
        /// Header tabs use ids 0-3 (their array index) and the left/right buttons use ids 7-14, so
        /// these constants sit outside both ranges.
        /// </summary>
        private const int BUTTON_BUY = 5;
        private const int BUTTON_EQUIP = 6;
        private const int BUTTON_UPGRADE_OK = 20;
        private const int BUTTON_UPGRADE_CANCEL = 21;
        private const int BUTTON_INFO = 22;

        /// <summary>
        /// Element i is registered with id i; ids 0-3 select the shopStatus and the panel of the
        /// same number.
        /// </summary>
        public GameObject[] buttonHeaders;
        public GameObject buttonEquip;
        public GameObject buttonBuy;
        public GameObject buttonInfo;
        public GameObject buttonClose;
        /// <summary>
        /// Registered in Awake as ids 7 upward in array order and read in pairs: 7/8 bow, 9/10
        /// arrow, 11/12 parts, 13/14 character. The lower id of each pair steps back.
        /// </summary>
        public GameObject[] buttonLeftAndRights;
        /// <summary>
        /// Each Show* method writes the price here while the item is unowned.
        /// </summary>
        public UILabel textBuyCoins;
        public UILabel textUpgradeCoin;

        public UIWidget panelUpgrade;
        public GameObject buttonUpgradeOK;
        public GameObject buttonUpgradeCancel;
        public GameObject particleGameObject;

        public UILabel arrowPackageLevelText;

        public GameObject textInfo;

        public LevelScene levelScene;
        /// <summary>
        /// Selected parts item, 0-4; PanelShow resets it to 1 every time the parts panel opens,
        /// unlike the other indices.
        /// </summary>
        private int indexParts = 0;

        public ArrowTypeChanger shopArrowChanger;
        public ArrowTypeChanger shopBowChanger;
        public ArrowTypeChanger shopCharacterChanger;
        public ArrowTypeChanger shopMiaoZhunJing;

        public UIWidget uiArrowContainer;
        public UIWidget uiBowContrainer;
        public UIWidget uiPartContainer;
        public UIWidget uiCharacterContainer;

        /// <summary>
        /// Cached in Awake from the EquipManager components on the four containers.
        /// </summary>
        private EquipManager shopArrowManager;
        private EquipManager shopBowManager;
        private EquipManager shopPartManager;
        private EquipManager shopCharacterManager;

        /// <summary>
        /// Current tab: -1 before any tab is chosen, then 0 bow, 1 arrow, 2 parts, 3 character.
        /// Buy, Equip and UpdateInfoText all branch on it.
        /// </summary>
        private int shopStatus = -1;
        /// <summary>
        /// Selected item per tab. Bow and arrow range over 0-4 and character over 0-1. All start at
        /// 1 until the left/right buttons change them or OnEnable restores them from GameHelper.
        /// </summary>
        private int indexArrow = 1;
        private int indexBow = 1;
        private int indexCharacter = 1;

        public SoundManager soundManager;

        /// <summary>
        /// Must run before any Show* call, because those use the cached EquipManager fields. Each
        /// manager gets its name list and bar values once here; the character manager gets names
        /// only and no progress values.
        /// </summary>
        private void Awake()
        {
            shopArrowManager = uiArrowContainer.gameObject.GetComponent<EquipManager>();
            shopBowManager = uiBowContrainer.gameObject.GetComponent<EquipManager>();
            shopPartManager = uiPartContainer.gameObject.GetComponent<EquipManager>();
            shopCharacterManager = uiCharacterContainer.gameObject.GetComponent<EquipManager>();

            shopArrowManager.SetTextNames(Var.arrowNames);
            shopArrowManager.SetProgressSpriteAmount(Var.arrowDistanceProgress, Var.arrowStabilityProgress, null);

            shopBowManager.SetTextNames(Var.bowNames);
            shopBowManager.SetProgressSpriteAmount(Var.bowDistanceProgress, Var.bowStabilityProgress, null);

            shopPartManager.SetTextNames(Var.partNames);
            shopPartManager.SetProgressSpriteAmount(Var.aimZoomProgress, Var.aimStabilityProgress, null);

            shopCharacterManager.SetTextNames(Var.characterNames);


            GameHelper.InitButtonClickListener(buttonClose, Var.BUTTON_ID_BACK, this);

            for (int i = 0; i < buttonHeaders.Length; i++)
            {
                GameHelper.InitButtonClickListener(buttonHeaders[i], i, this);
            }

            GameHelper.InitButtonClickListener(buttonEquip, BUTTON_EQUIP, this);
            GameHelper.InitButtonClickListener(buttonBuy, BUTTON_BUY, this);

            // Ids come from position (7, 8, 9 and so on), so the array order set in the scene
            // decides which tab and direction each button controls.
            for (int i = 0; i < buttonLeftAndRights.Length; i++)
            {
                GameHelper.InitButtonClickListener(buttonLeftAndRights[i], 7 + i, this);
            }

            GameHelper.InitButtonClickListener(buttonUpgradeOK, BUTTON_UPGRADE_OK, this);
            GameHelper.InitButtonClickListener(buttonUpgradeCancel, BUTTON_UPGRADE_CANCEL, this);
            GameHelper.InitButtonClickListener(buttonInfo, BUTTON_INFO, this);
        }

        /// <summary>
        /// Lets the caller's back handling close the upgrade panel first. Returns true when the
        /// panel was open and has been dismissed, and false when nothing here used the back press.
        /// </summary>
        public bool OnButtonBackClick()
        {
            if (panelUpgrade.gameObject.active)
            {
                ShowShopUpgrade(false);
                return true;
            }

            return false;
        }

        /// <summary>
        /// One dispatcher for every registered id. Buy and Equip act on whichever tab shopStatus
        /// names, then rerun that tab's Show* method so the buttons match the new stored state.
        /// When coins are short, it disables the level scene's shopcamera and activates its
        /// coin_not object instead.
        /// </summary>
        public void OnButtonClick(int buttonId)
        {
            if (buttonId == BUTTON_INFO)
            {
                // Works as a toggle: if the info text is active, ShowInfo rebuilds the panel;
                // otherwise it opens the text.
                ShowInfo(!textInfo.gameObject.active);
            }
            else if (buttonId == Var.BUTTON_ID_BACK)
            {
                LevelScene.Instance().OnButtonBackClick();
            }
            else if (buttonId == BUTTON_UPGRADE_CANCEL)
            {
                if (soundManager != null)
                    soundManager.PlaySound(SoundIds.SOUND_BUTTON);
                ShowShopUpgrade(false);
            }
            else if (buttonId == BUTTON_UPGRADE_OK)
            {
                if (soundManager != null)
                    soundManager.PlaySound(SoundIds.SOUND_BUTTON);
                ShowShopUpgrade(false);

                // Uses the price of the selected parts item, checks it against the user's coins,
                // then buys with category 2.
                int cost = Var.miaoZhunJingPrices[indexParts];

                if (GameVar.GetUserCoins() >= cost)
                {
                    GameVar.ShoppingBuy(2, indexParts, cost);
                    ShowParts(indexParts);
                }
                else
                {
                    levelScene.shopcamera.enabled = false;
                    levelScene.coin_not.SetActive(true);
                }
            }
            else if (buttonId == BUTTON_EQUIP)
            {
                // Equip only ever acts on owned items, since each Show* method hides this button
                // otherwise. Bow and character equip through SetShopEquip, while arrow and parts
                // call ShoppingBuy with zero cost. The category number matches shopStatus.
                if (shopStatus == 0)
                {
                    if (soundManager != null)
                        soundManager.PlaySound(SoundIds.SOUND_EQUIP);
                    GameVar.SetShopEquip(0, indexBow);
                    ShowBow(indexBow);
                }
                else if (shopStatus == 1)
                {
                    if (soundManager != null)
                        soundManager.PlaySound(SoundIds.SOUND_EQUIP);
                    GameVar.ShoppingBuy(1, indexArrow, 0);
                    ShowArrow(indexArrow);
                }
                else if (shopStatus == 2)
                {
                    if (soundManager != null)
                        soundManager.PlaySound(SoundIds.SOUND_EQUIP);
                    GameVar.ShoppingBuy(2, indexParts, 0);
                    ShowParts(indexParts);
                }
                else if (shopStatus == 3)
                {
                    if (soundManager != null)
                        soundManager.PlaySound(SoundIds.SOUND_EQUIP);
                    GameVar.SetShopEquip(3, indexCharacter);
                    ShowCharacter(indexCharacter);
                }
            }
            else if (buttonId == BUTTON_BUY)
            {
                if (soundManager != null)
                    soundManager.PlaySound(SoundIds.SOUND_BUTTON);
                // Category numbers passed to ShoppingBuy and SetShopEquip follow shopStatus: 0
                // bow, 1 arrow, 2 parts, 3 character. A bought bow or character is equipped
                // straight away by the SetShopEquip call after the purchase.
                if (shopStatus == 0)
                {
                    if (GameVar.GetUserCoins() >= Var.bowPrices[indexBow])
                    {
						// Logs a per-item event through Platform before charging.
						Platform.FlurryLogEvent(Var.EVNET_SHOP_BOW + indexBow);
                        GameVar.ShoppingBuy(0, indexBow, Var.bowPrices[indexBow]);
                        GameVar.SetShopEquip(0, indexBow);
                        ShowBow(indexBow);
                    }
                    else
                    {
                        levelScene.shopcamera.enabled = false;
                        levelScene.coin_not.SetActive(true);
                    }
                }
                else if (shopStatus == 1)
                {
                    if (GameVar.GetUserCoins() >= Var.arrowPrices[indexArrow])
                    {
						Platform.FlurryLogEvent(Var.EVNET_SHOP_ARROW + indexArrow);
                        // Charges the arrow price, then repeats the call with zero cost, which is
                        // the same call the Equip button makes for arrows.
                        GameVar.ShoppingBuy(1, indexArrow, Var.arrowPrices[indexArrow]);
                        GameVar.ShoppingBuy(1, indexArrow, 0);
                        ShowArrow(indexArrow);
                    }
                    else
                    {
                        levelScene.shopcamera.enabled = false;
                        levelScene.coin_not.SetActive(true);
                    }
                }
                else if (shopStatus == 2)
                {
                    if (GameVar.GetUserCoins() >= Var.miaoZhunJingPrices[indexParts])
                    {
						Platform.FlurryLogEvent(Var.EVENT_SHOP_PARTS + indexParts);
                        // Same paid call followed by a zero-cost call as for arrows, here with
                        // category 2.
                        GameVar.ShoppingBuy(2, indexParts, Var.miaoZhunJingPrices[indexParts]);
                        GameVar.ShoppingBuy(2, indexParts, 0);
                        ShowParts(indexParts);
                    }
                    else
                    {
                        levelScene.shopcamera.enabled = false;
                        levelScene.coin_not.SetActive(true);
                    }
                }
                else if (shopStatus == 3)
                {
                    if (GameVar.GetUserCoins() >= Var.characterPrices[indexCharacter])
                    {
						Platform.FlurryLogEvent(Var.EVENT_SHOP_CHARACTER + indexCharacter);
                        GameVar.ShoppingBuy(3, indexCharacter, Var.characterPrices[indexCharacter]);
                        GameVar.SetShopEquip(3, indexCharacter);
                        ShowCharacter(indexCharacter);
                    }
                    else
                    {
                        levelScene.shopcamera.enabled = false;
                        levelScene.coin_not.SetActive(true);
                    }
                }
            }
            else if (buttonId == 7 || buttonId == 8)//bow
            {
                if (soundManager != null)
                    soundManager.PlaySound(SoundIds.SOUND_CHANGE);
                // Steps left (7) or right (8), then wraps within the five bows 0-4. From 4, id 8
                // gives 5, which becomes 0; from 0, id 7 gives -1, which becomes 4.
                if (buttonId == 7)
                    indexBow--;
                else
                    indexBow++;

                if (indexBow < 0)
                {
                    indexBow = 4;
                }
                else if (indexBow >= 5)
                {
                    indexBow = 0;
                }

                ShowBow(indexBow);
            }
            else if (buttonId == 9 || buttonId == 10)//arrow
            {
                if (soundManager != null)
                    soundManager.PlaySound(SoundIds.SOUND_CHANGE);
                if (buttonId == 9)
                    indexArrow--;
                else
                    indexArrow++;

                // Same five-item wrap over 0-4 as the bow.
                if (indexArrow < 0)
                {
                    indexArrow = 4;
                }
                else if (indexArrow >= 5)
                {
                    indexArrow = 0;
                }
                ShowArrow(indexArrow);
            }
            else if (buttonId == 11 || buttonId == 12)//parts
            {
                if (soundManager != null)
                    soundManager.PlaySound(SoundIds.SOUND_CHANGE);
                if (buttonId == 11)
                    indexParts--;
                else
                    indexParts++;

                // Same five-item wrap over 0-4; ShowParts then reads the status of the new item.
                if (indexParts < 0)
                {
                    indexParts = 4;
                }
                else if (indexParts >= 5)
                {
                    indexParts = 0;
                }

                ShowParts(indexParts);
            }
            else if (buttonId == 13 || buttonId == 14)//character
            {
                if (soundManager != null)
                    soundManager.PlaySound(SoundIds.SOUND_CHANGE);
                if (buttonId == 13)
                    indexCharacter--;
                else
                    indexCharacter++;

                // There are only two characters: from 0, stepping back gives -1, which becomes 1;
                // from 1, stepping forward gives 2, which becomes 0.
                if (indexCharacter < 0)
                {
                    indexCharacter = 1;
                }
                else if (indexCharacter >= 2)
                {
                    indexCharacter = 0;
                }

                ShowCharacter(indexCharacter);
            }
            else if (buttonId < 4 && buttonId >= 0)
            {
                // The length check keeps ids 0-3 from indexing past a header array with fewer than
                // four buttons.
                if (buttonHeaders != null && buttonId >= 0 && buttonId < buttonHeaders.Length)
                {
                    if (soundManager != null)
                        soundManager.PlaySound(SoundIds.SOUND_BUTTON);
                    // Set before PanelShow, so the Show* call inside it and UpdateInfoText already
                    // use the new tab.
                    shopStatus = buttonId;

                    // The selected tab gets anniu3 and all others get anniu4. Both spriteName and
                    // normalSprite are set so the sprite stays the same when the UIButton changes
                    // state.
                    buttonHeaders[buttonId].GetComponent<UISprite>().spriteName = "anniu3";
                    buttonHeaders[buttonId].GetComponent<UIButton>().normalSprite = "anniu3";

                    for (int i = 0; i < buttonHeaders.Length; i++)
                    {
                        if (i != buttonId)
                        {
                            buttonHeaders[i].GetComponent<UISprite>().spriteName = "anniu4";
                            buttonHeaders[i].GetComponent<UIButton>().normalSprite = "anniu4";
                        }
                    }

                    PanelShow(buttonId);
                }
            }
        }

        /// <summary>
        /// Runs each time the shop is shown. Hides the upgrade panel and takes any tab, arrow index
        /// or bow index left in GameHelper. Each of those is reset to -1 so it applies only once.
        /// </summary>
        private void OnEnable()
        {
            Debug.Log("ShopScene OnEnable!");
			
            panelUpgrade.gameObject.SetActiveRecursively(false);

            if (GameHelper.shopButtonId != -1)
            {
                shopStatus = GameHelper.shopButtonId;
                GameHelper.shopButtonId = -1;
            }
            if (GameHelper.shopArrowIndex != -1)
            {
                indexArrow = GameHelper.shopArrowIndex;
                GameHelper.shopArrowIndex = -1;
            }
            if (GameHelper.shopBowIndex != -1)
            {
                indexBow = GameHelper.shopBowIndex;
                GameHelper.shopBowIndex = -1;
            }

            // Reuses the tab-click path so header sprites, the panel and the buttons are all
            // rebuilt. With no stored tab, the bow tab (0) is used; otherwise the tab from the
            // last visit is kept.
            if (shopStatus == -1)
                this.OnButtonClick(0);
            else
                this.OnButtonClick(shopStatus);

            // The headers are hidden after the tab is selected, so the chosen panel still shows.
            // With isShouQiang set all four go; otherwise only header 3 (character) is hidden.
            if (VersionManage._instance.isShouQiang)
            {
                buttonHeaders[0].SetActive(false);
                buttonHeaders[1].SetActive(false);
                buttonHeaders[2].SetActive(false);
                buttonHeaders[3].SetActive(false);
            }
            else
            {
                buttonHeaders[3].SetActive(false);
            }
        }

        /// <summary>
        /// Hides every container and preview changer, then shows only the pair for panelIndex and
        /// redraws it; any other index leaves everything hidden. The info text is hidden at the
        /// end, and ShowInfo(false) relies on this to close it.
        /// </summary>
        private void PanelShow(int panelIndex)
        {
            Debug.Log("<<<<<<<<<<<<<<<<2shop panel show: " + panelIndex);
            uiBowContrainer.gameObject.SetActiveRecursively(false);
            uiArrowContainer.gameObject.SetActiveRecursively(false);
            uiPartContainer.gameObject.SetActiveRecursively(false);
            uiCharacterContainer.gameObject.SetActiveRecursively(false);

            shopBowChanger.gameObject.SetActiveRecursively(false);
            shopArrowChanger.gameObject.SetActiveRecursively(false);
            shopCharacterChanger.gameObject.SetActiveRecursively(false);
            shopMiaoZhunJing.gameObject.SetActiveRecursively(false);

            switch (panelIndex)
            {
                case 0://bow
                    // The particle object is shown only for the bow and arrow panels.
                    particleGameObject.SetActiveRecursively(true);

                    uiBowContrainer.gameObject.SetActiveRecursively(true);
                    shopBowChanger.gameObject.SetActiveRecursively(true);
                    ShowBow(indexBow);
                    break;
                case 1://arrow
                    particleGameObject.SetActiveRecursively(true);
                    uiArrowContainer.gameObject.SetActiveRecursively(true);
                    shopArrowChanger.gameObject.SetActiveRecursively(true);
                    ShowArrow(indexArrow);
                    break;
                case 2://part
                    particleGameObject.SetActiveRecursively(false);
                    uiPartContainer.gameObject.SetActiveRecursively(true);
                    shopMiaoZhunJing.gameObject.SetActiveRecursively(true);
                    // Parts always reopen on item 1 and drop the previous selection, including
                    // when the info text is closed.
                    indexParts = 1;
                    ShowParts(indexParts);
                    break;
                case 3://character
                    particleGameObject.SetActiveRecursively(false);
                    uiCharacterContainer.gameObject.SetActiveRecursively(true);
                    shopCharacterChanger.gameObject.SetActiveRecursively(true);
                    ShowCharacter(indexCharacter);
                    break;
            }

            textInfo.gameObject.SetActiveRecursively(false);
        }

        private void ShowArrow(int indexArrow)
        {
            // The parameter shadows the field, so the value is copied first; later Buy/Equip
            // clicks then act on the shown item.
            this.indexArrow = indexArrow;
            shopArrowChanger.ChangeArrow(indexArrow, true);
            shopArrowManager.SetIndex(indexArrow);

            if (indexArrow == 0)
                uiArrowContainer.transform.Find("textDur").GetComponent<UILabel>().text = "[00ff00]Available: Permanent[-]";
            else
                uiArrowContainer.transform.Find("textDur").GetComponent<UILabel>().text = "[00ff00]Available: 1 round[-]";

            // Arrow 0 never shows Buy and is labelled permanent. Other arrows show Buy while
            // GetArrowStatus returns 0, otherwise Equip; Equip is disabled and labelled EQUIPPED
            // when GetArrowIndex matches.
            if (indexArrow != 0 && GameVar.GetArrowStatus(indexArrow) == 0)
            {
                buttonBuy.SetActiveRecursively(true);
                buttonEquip.SetActiveRecursively(false);
                textBuyCoins.text = "" + Var.arrowPrices[indexArrow];
            }
            else
            {
                buttonBuy.SetActiveRecursively(false);
                buttonEquip.SetActiveRecursively(true);

                if (GameVar.GetArrowIndex() == indexArrow)
                {
                    buttonEquip.GetComponent<UISprite>().spriteName = "anniu1";
                    buttonEquip.GetComponent<UIButton>().normalSprite = "anniu1";
                    buttonEquip.transform.FindChild("label").GetComponent<UILabel>().text = "EQUIPPED";
                    buttonEquip.GetComponent<UIButton>().isEnabled = false;
                }
                else
                {
                    buttonEquip.GetComponent<UISprite>().spriteName = "anniu1";
                    buttonEquip.GetComponent<UIButton>().normalSprite = "anniu1";
                    buttonEquip.transform.FindChild("label").GetComponent<UILabel>().text = "EQUIP";
                    buttonEquip.GetComponent<UIButton>().isEnabled = true;
                }
            }

            UpdateInfoText();
        }

        private void ShowBow(int indexBow)
        {
            this.indexBow = indexBow;
            shopBowChanger.ChangeArrow(indexBow, true);
            shopBowManager.SetIndex(indexBow);

            // Shows Buy with the price while the bow is unbought; otherwise it shows Equip,
            // disabled as EQUIPPED when GetBowEquipIndex matches.
            if (GameVar.GetBowsBuyStatus(indexBow) == false)
            {
                buttonBuy.SetActiveRecursively(true);
                buttonEquip.SetActiveRecursively(false);
                textBuyCoins.text = "" + Var.bowPrices[indexBow];
            }
            else
            {
                buttonBuy.SetActiveRecursively(false);
                buttonEquip.SetActiveRecursively(true);

                if (GameVar.GetBowEquipIndex() == indexBow)
                {
                    buttonEquip.GetComponent<UISprite>().spriteName = "anniu1";
                    buttonEquip.GetComponent<UIButton>().normalSprite = "anniu1";
                    buttonEquip.transform.FindChild("label").GetComponent<UILabel>().text = "EQUIPPED";
                    buttonEquip.GetComponent<UIButton>().isEnabled = false;
                }
                else
                {
                    buttonEquip.GetComponent<UISprite>().spriteName = "anniu1";
                    buttonEquip.GetComponent<UIButton>().normalSprite = "anniu1";
                    buttonEquip.transform.FindChild("label").GetComponent<UILabel>().text = "EQUIP";
                    buttonEquip.GetComponent<UIButton>().isEnabled = true;
                }
            }

            UpdateInfoText();
        }

        private void ShowCharacter(int indexCharacter)
        {
            this.indexCharacter = indexCharacter;
            // When ChangeArrow returns an object, its LoopAnimation names are set and
            // PlayerPartHider.HideParts runs if present; a null return skips that setup.
            GameObject restPanel = shopCharacterChanger.ChangeArrow(indexCharacter, true);

            if (restPanel != null)
            {
                restPanel.GetComponent<LoopAnimation>().SetAnimationNames("zhanshiposs", "zhanshihuxi");
                PlayerPartHider partHider = restPanel.GetComponent<PlayerPartHider>();
                if (partHider != null)
                    partHider.HideParts();
            }
            shopCharacterManager.SetIndex(indexCharacter);

            // Same Buy/Equip choice as ShowBow, keyed on GetCharacterStatus and GetCharacterIndex.
            if (GameVar.GetCharacterStatus(indexCharacter) == false)
            {
                buttonBuy.SetActiveRecursively(true);
                buttonEquip.SetActiveRecursively(false);
                textBuyCoins.text = "" + Var.characterPrices[indexCharacter];
            }
            else
            {
                buttonBuy.SetActiveRecursively(false);
                buttonEquip.SetActiveRecursively(true);

                if (GameVar.GetCharacterIndex() == indexCharacter)
                {
                    buttonEquip.GetComponent<UISprite>().spriteName = "anniu1";
                    buttonEquip.GetComponent<UIButton>().normalSprite = "anniu1";
                    buttonEquip.transform.FindChild("label").GetComponent<UILabel>().text = "EQUIPPED";
                    buttonEquip.GetComponent<UIButton>().isEnabled = false;
                }
                else
                {
                    buttonEquip.GetComponent<UISprite>().spriteName = "anniu1";
                    buttonEquip.GetComponent<UIButton>().normalSprite = "anniu1";
                    buttonEquip.transform.FindChild("label").GetComponent<UILabel>().text = "EQUIP";
                    buttonEquip.GetComponent<UIButton>().isEnabled = true;
                }
            }

            UpdateInfoText();
        }

        private void ShowInfo(bool visible)
        {
            // Showing the text hides the particles, every preview changer and the bow, part and
            // arrow detail info. Hiding it rebuilds the current tab through PanelShow, which also
            // deactivates the text.
            if (visible)
            {
                textInfo.gameObject.SetActiveRecursively(true);
                particleGameObject.SetActiveRecursively(false);

                shopBowChanger.gameObject.SetActiveRecursively(false);
                shopArrowChanger.gameObject.SetActiveRecursively(false);
                shopCharacterChanger.gameObject.SetActiveRecursively(false);
                shopMiaoZhunJing.gameObject.SetActiveRecursively(false);

                shopBowManager.DisableInfo();
                shopPartManager.DisableInfo();
                shopArrowManager.DisableInfo();
            }
            else
            {
                PanelShow(shopStatus);
            }
        }

        /**
	 * 展示瞄准经 部件页面
	 * @param indexParts
	 */
        private void ShowParts(int indexParts)
        {
            // GetMiaoZhunJingStatus decides the buttons: 0 shows Buy with the price, 1 shows an
            // enabled EQUIP, and 2 a disabled EQUIPPED. Both buttons and arrowPackageLevelText are
            // hidden first, so any other value leaves none showing.
            this.indexParts = indexParts;
            int status = GameVar.GetMiaoZhunJingStatus(indexParts);

            shopPartManager.SetIndex(indexParts);

            shopMiaoZhunJing.ChangeArrow(indexParts, true);

            buttonBuy.SetActiveRecursively(false);
            buttonEquip.SetActiveRecursively(false);
            arrowPackageLevelText.gameObject.SetActiveRecursively(false);

            if (status == 0)
            {
                buttonBuy.SetActiveRecursively(true);
                textBuyCoins.text = "" + Var.miaoZhunJingPrices[indexParts];
            }
            else if (status == 1)
            {
                buttonEquip.SetActiveRecursively(true);
                buttonEquip.GetComponent<UIButton>().normalSprite = "anniu1";
                buttonEquip.GetComponent<UISprite>().spriteName = "anniu1";
                buttonEquip.transform.FindChild("label").GetComponent<UILabel>().text = "EQUIP";
                buttonEquip.GetComponent<UIButton>().isEnabled = true;
            }
            else if (status == 2)
            {
                buttonEquip.SetActiveRecursively(true);
                buttonEquip.GetComponent<UIButton>().normalSprite = "anniu1";
                buttonEquip.GetComponent<UISprite>().spriteName = "anniu1";
                buttonEquip.transform.FindChild("label").GetComponent<UILabel>().text = "EQUIPPED";
                buttonEquip.GetComponent<UIButton>().isEnabled = false;
            }

            UpdateInfoText();
        }

        private void ShowShopUpgrade(bool visible)
        {
            // Showing activates the panel directly; hiding goes through GameHelper.DismissDialog
            // instead of deactivating it here.
            if (visible)
            {
                panelUpgrade.gameObject.SetActiveRecursively(true);
            }
            else
            {
                GameHelper.DismissDialog(panelUpgrade);
            }
        }

        private void UpdateInfoText()
        {
            // Fills the text from the description table for the current tab and item. The parts
            // tab (2) and -1 have no branch, so the previous text stays.
            UILabel info = textInfo.GetComponent<UILabel>();
            if (shopStatus == 0)
                info.text = Var.bowDesp[indexBow];
            else if (shopStatus == 1)
                info.text = Var.arrowDesp[indexArrow];
            else if (shopStatus == 3)
                info.text = Var.characterDesp[indexCharacter];
        }
    }
