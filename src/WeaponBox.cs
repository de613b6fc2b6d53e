/*
 * Shows one weapon's shop state on a single button: a coin price to buy, an equip prompt, or a
 * disabled ready label. Each state setter first clears both texts and hides the coin icon, then
 * fills in its own text, reshapes it for Arabic, and records the state that getStatus returns.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponBox : MonoBehaviour {

    public Button mainBtn;
    public GameObject coinGO;
    public Text txtCoin;
    public Text txtEquip;
    public int price = 0;

    private int status = 0; // 0 to buy, 1 ready to equip, 2 equipped

    private void resetButtons()
    {
        mainBtn.interactable = true;
        txtCoin.text = string.Empty;
        txtEquip.text = string.Empty;
        // Hiding the coin here means only the buy state shows it.
        coinGO.SetActive(false);
    }

    public void setBuy()
    {
        resetButtons();
        coinGO.SetActive(true);
        txtCoin.gameObject.SetActive(true);
        txtCoin.text = price.ToString();

        if (Lang.instance.getLangCode() == "ar")
        {
            // For Arabic, the price text is passed to Lang to be reshaped after it has been set.
            Lang.instance.fixTextArabic(txtCoin, price);
        }

        status = 0;
    }

    public void setEquipped()
    {
        resetButtons();
        // An equipped weapon's button cannot be clicked.
        mainBtn.interactable = false;
        txtEquip.text = Lang.instance.getText("ready");

        if (Lang.instance.getLangCode() == "ar")
        {
            Lang.instance.fixTextArabic(txtEquip, Lang.instance.getText("ready"));
        }

        status = 2;
    }

    public void setReadyToEquip()
    {
        resetButtons();
        mainBtn.interactable = true;
        txtEquip.text = Lang.instance.getText("equip");

        if (Lang.instance.getLangCode() == "ar")
        {
            Lang.instance.fixTextArabic(txtEquip, Lang.instance.getText("equip"));
        }

        status = 1;
    }

    public void setStatus(int newstatus)
    {
        switch (newstatus)
        {
            case 0:
            // Any value other than 1 or 2, including 0, shows the buy state.
            default: setBuy(); break;
            case 1: setReadyToEquip(); break;
            case 2: setEquipped(); break;
        }
    }

    public int getStatus()
    {
        return status;
    }

    public int getPrice()
    {
        return price;
    }


}
