/*
 * Fills the credit-bundle shop panel, which has six bundles laid out in Left, Centre and Right
 * columns, each with a credit amount, a buy button label, a price and a purchase handler.
 * InitShopScreen finds the container and keeps it in creditsContainer, which DrawShopPricesFromDB
 * and the click handlers then reuse. Prices come from Shop.GetShopPrices by product key, or on
 * China builds from Game.instance.shopPricesData by list position.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class ShopScreenInternational : MonoBehaviour {

    #region Objects
    /// <summary>
    /// Set by InitShopScreen; DrawShopPricesFromDB and the click handlers depend on it, so
    /// InitShopScreen must run first.
    /// </summary>
    GameObject creditsContainer;
    #endregion

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    public void InitShopScreen()
    {
        creditsContainer = transform.Find("BottomPanel/Content/ShopContainer/SMCreditsContainer").gameObject;

        // Amounts use the current culture's group separator, so under an English culture 11500
        // shows as 11,500 and 1000 as 1,000.
        creditsContainer.transform.Find("Left/Bundle1/CostImage/BundleTitle").GetComponent<Text>().text = string.Format("{0:#,###0}", 1000);
        creditsContainer.transform.Find("Left/Bundle4/CostImage/BundleTitle").GetComponent<Text>().text = string.Format("{0:#,###0}", 11500);
        creditsContainer.transform.Find("Centre/Bundle2/CostImage/BundleTitle").GetComponent<Text>().text = string.Format("{0:#,###0}", 3000);
        creditsContainer.transform.Find("Centre/Bundle5/CostImage/BundleTitle").GetComponent<Text>().text = string.Format("{0:#,###0}", 17500);
        creditsContainer.transform.Find("Right/Bundle3/CostImage/BundleTitle").GetComponent<Text>().text = string.Format("{0:#,###0}", 5000);
        creditsContainer.transform.Find("Right/Bundle6/CostImage/BundleTitle").GetComponent<Text>().text = string.Format("{0:#,###0}", 35000);

        // Left holds bundles 1 and 4, Centre holds 2 and 5, and Right holds 3 and 6; each path
        // must stay paired with its product key.
        creditsContainer.transform.Find("Left/Bundle1/BuyNowButton/Text").GetComponent<Text>().text = Translation.GetText("buy-now").ToUpper();
        creditsContainer.transform.Find("Left/Bundle4/BuyNowButton/Text").GetComponent<Text>().text = Translation.GetText("buy-now").ToUpper();
        creditsContainer.transform.Find("Centre/Bundle2/BuyNowButton/Text").GetComponent<Text>().text = Translation.GetText("buy-now").ToUpper();
        creditsContainer.transform.Find("Centre/Bundle5/BuyNowButton/Text").GetComponent<Text>().text = Translation.GetText("buy-now").ToUpper();
        creditsContainer.transform.Find("Right/Bundle3/BuyNowButton/Text").GetComponent<Text>().text = Translation.GetText("buy-now").ToUpper();
        creditsContainer.transform.Find("Right/Bundle6/BuyNowButton/Text").GetComponent<Text>().text = Translation.GetText("buy-now").ToUpper();
        // Builds other than China read store prices here, while China builds skip this step and
        // fill prices at the end instead.
        if (!Game.instance.IsChinaBuild)
        {
            Dictionary<string, string> prices = Shop.GetShopPrices();
            // Price text is set only when at least 9 entries exist, and otherwise the Cost labels
            // keep their prefab text. Only the six smc_credits keys are read, and the dictionary
            // indexer throws if one of them is missing.
            if (prices != null && prices.Count >= 9)
            {
                creditsContainer.transform.Find("Left/Bundle1/BuyNowButton/Cost").GetComponent<Text>().text = prices["smc_credits_1"];
                creditsContainer.transform.Find("Left/Bundle4/BuyNowButton/Cost").GetComponent<Text>().text = prices["smc_credits_4"];
                creditsContainer.transform.Find("Centre/Bundle2/BuyNowButton/Cost").GetComponent<Text>().text = prices["smc_credits_2"];
                creditsContainer.transform.Find("Centre/Bundle5/BuyNowButton/Cost").GetComponent<Text>().text = prices["smc_credits_5"];
                creditsContainer.transform.Find("Right/Bundle3/BuyNowButton/Cost").GetComponent<Text>().text = prices["smc_credits_3"];
                creditsContainer.transform.Find("Right/Bundle6/BuyNowButton/Cost").GetComponent<Text>().text = prices["smc_credits_6"];
            }

        }

        // AddListener appends, so each further call to InitShopScreen adds another purchase
        // handler to every button. Each handler passes its product key and that button's label
        // object to Shop.PurchaseInAppProduct.
        creditsContainer.transform.Find("Left/Bundle1/BuyNowButton").GetComponent<Button>().onClick.AddListener(() =>
        {
            Shop.PurchaseInAppProduct("smc_credits_1", creditsContainer.transform.Find("Left/Bundle1/BuyNowButton/Text").gameObject);
        });

        creditsContainer.transform.Find("Left/Bundle4/BuyNowButton").GetComponent<Button>().onClick.AddListener(() =>
        {
            Shop.PurchaseInAppProduct("smc_credits_4", creditsContainer.transform.Find("Left/Bundle4/BuyNowButton/Text").gameObject);
        });

        creditsContainer.transform.Find("Centre/Bundle2/BuyNowButton").GetComponent<Button>().onClick.AddListener(() =>
        {
            Shop.PurchaseInAppProduct("smc_credits_2", creditsContainer.transform.Find("Centre/Bundle2/BuyNowButton/Text").gameObject);
        });

        creditsContainer.transform.Find("Centre/Bundle5/BuyNowButton").GetComponent<Button>().onClick.AddListener(() =>
        {
            Shop.PurchaseInAppProduct("smc_credits_5", creditsContainer.transform.Find("Centre/Bundle5/BuyNowButton/Text").gameObject);
        });

        creditsContainer.transform.Find("Right/Bundle3/BuyNowButton").GetComponent<Button>().onClick.AddListener(() =>
        {
            Shop.PurchaseInAppProduct("smc_credits_3", creditsContainer.transform.Find("Right/Bundle3/BuyNowButton/Text").gameObject);
        });

        creditsContainer.transform.Find("Right/Bundle6/BuyNowButton").GetComponent<Button>().onClick.AddListener(() =>
        {
            Shop.PurchaseInAppProduct("smc_credits_6", creditsContainer.transform.Find("Right/Bundle6/BuyNowButton/Text").gameObject);
        });

        // China build data comes from external end-point
        if (Game.instance.IsChinaBuild) DrawShopPricesFromDB();


    }

    void DrawShopPricesFromDB()
    {
        // Needs at least 13 prices and reads indexes 3 through 8 as bundles 1 to 6; with fewer
        // entries it only logs the count.
        if (Game.instance.shopPricesData.prices.Count >= 13)
        {
            string sym = string.Empty;

            // An unknown currency code leaves sym empty, so the price shows as a bare number.
            // Example: GBP with 4.99 at index 3 makes bundle 1 read £4.99.
            switch (Game.instance.shopPricesData.currencyCode)
            {
                case "USD":
                    sym = "$";
                    break;
                case "GBP":
                    sym = "£";
                    break;
                case "EUR":
                    sym = "€";
                    break;
                case "CNY":
                    sym = "¥";
                    break;
            }

            creditsContainer.transform.Find("Left/Bundle1/BuyNowButton/Cost").GetComponent<Text>().text = sym + Game.instance.shopPricesData.prices[3].ToString();
            creditsContainer.transform.Find("Centre/Bundle2/BuyNowButton/Cost").GetComponent<Text>().text = sym + Game.instance.shopPricesData.prices[4].ToString();
            creditsContainer.transform.Find("Right/Bundle3/BuyNowButton/Cost").GetComponent<Text>().text = sym + Game.instance.shopPricesData.prices[5].ToString();
            creditsContainer.transform.Find("Left/Bundle4/BuyNowButton/Cost").GetComponent<Text>().text = sym + Game.instance.shopPricesData.prices[6].ToString();
            creditsContainer.transform.Find("Centre/Bundle5/BuyNowButton/Cost").GetComponent<Text>().text = sym + Game.instance.shopPricesData.prices[7].ToString();
            creditsContainer.transform.Find("Right/Bundle6/BuyNowButton/Cost").GetComponent<Text>().text = sym + Game.instance.shopPricesData.prices[8].ToString();
        }
        else
        {
            print("Shop price data is missing, count = " + Game.instance.shopPricesData.prices.Count);
        }
    }
}
