/*
 * Drives two stadium screens, a managed one and an unmanaged one. Each screen holds a stadium
 * builder panel and a tech tree container, switched by a toggle button. drawStadiumScreen resets
 * UnmanagedClubID to -1, draws the tech tree once per instance, rewires the toggle and refreshes
 * builder info. drawStadiumScreenUnmanaged stores the club ID in that static field, then shows
 * only the builder and asks its model to redraw. SwitchScreens and SetToggleButtonText keep the
 * panels and button labels consistent.
 */
using UnityEngine;
using UnityEngine.UI;

public class StadiumScreen : FacilitiesTechTree {

    /// <summary>
    /// Holds -1 while the managed screen is in use, otherwise the viewed club's ID.
    /// </summary>
    public static int UnmanagedClubID = -1;


    bool techTreeDrawn = false;

    public void drawStadiumScreen()
    {
        UnmanagedClubID = -1;
        Game game = Game.instance;
        GameObject gameCanvas = UI.GetInstance().gameCanvas;
        GameObject stadiumScreen = gameCanvas.transform.Find("stadiumScreen").gameObject;
        GameObject treeContainer = stadiumScreen.transform.Find("TreeContainer").gameObject;

        GameObject trainingOptions = treeContainer.transform.Find("TrainingOptions").gameObject;

        if (!techTreeDrawn)
        {
            DrawTechTree(stadiumScreen, treeContainer, 0);
            techTreeDrawn = true;
        }

        // Clearing listeners first stops repeated draws from stacking handlers that would run
        // SwitchScreens several times per click.
        stadiumScreen.transform.Find("ToggleButton").GetComponent<Button>().onClick.RemoveAllListeners();
        stadiumScreen.transform.Find("ToggleButton").GetComponent<Button>().onClick.AddListener(() => { SwitchScreens(); });

        stadiumScreen.transform.Find("Stadiumbuilder").GetComponent<StadiumBuilder>().SetupStadiumInfo();

        stadiumScreen.transform.Find("Stadiumbuilder/EditPanel/EditButton/EditButtonText").GetComponent<Text>().text = Translation.GetText("edit");

        SetToggleButtonText(stadiumScreen, treeContainer);
        // When the application identifier contains this string, the button image under this
        // component's own transform gets a different sprite.
        if (Application.identifier.Contains("com.jallevik.sm2018"))
        {
            base.transform.Find("ToggleButton/Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("ChinaShop/clubpoint");
        }
    }

    public void drawStadiumScreenUnmanaged(int clubID)
    {
        UnmanagedClubID = clubID;
        // Forces the unmanaged screen to show the builder and hide the tech tree before the
        // builder is set up.
        SwitchScreens(2, true);

        GameObject gameCanvas = UI.GetInstance().gameCanvas;
        GameObject stadiumScreen = gameCanvas.transform.Find("unmanagedStadiumScreen").gameObject;

        stadiumScreen.transform.Find("ToggleButton").gameObject.SetActive(false);
        stadiumScreen.transform.Find("Stadiumbuilder/EditPanel").gameObject.SetActive(false);

        stadiumScreen.transform.Find("Stadiumbuilder").GetComponent<StadiumBuilder>().SetupStadiumInfo();
        stadiumScreen.transform.Find("Stadiumbuilder/PitchModelHolder").GetComponent<StadiumBuilderModel>().RequestStadiumRedraw();
    }

    public void SwitchScreens(int forceScreen = 0, bool unmanaged = false)
    {
        GameObject gameCanvas = UI.GetInstance().gameCanvas;

        string stadiumScreenName = "stadiumScreen";

        if (unmanaged)
            stadiumScreenName = "unmanagedStadiumScreen";

        GameObject stadiumScreen = gameCanvas.transform.Find(stadiumScreenName).gameObject;
        GameObject stadiumBuilder = stadiumScreen.transform.Find("Stadiumbuilder").gameObject;
        GameObject techTree = stadiumScreen.transform.Find("TreeContainer").gameObject;

        // A forceScreen of 1 shows only the tree, 2 only the builder, and any other non-zero value
        // hides both. A value of 0 toggles each panel, which swaps them when exactly one is
        // active.
        if (forceScreen != 0)
        {
            stadiumBuilder.SetActive(forceScreen == 2);
            techTree.SetActive(forceScreen == 1);
        }
        else
        {
            stadiumBuilder.SetActive(!stadiumBuilder.activeSelf);
            techTree.SetActive(!techTree.activeSelf);
        }

        SetToggleButtonText(stadiumScreen, techTree);
    }

    public static void SetToggleButtonText(GameObject stadiumScreen, GameObject treeContainer)
    {
        GameObject stadiumBuilder = stadiumScreen.transform.Find("Stadiumbuilder").gameObject;
        GameObject techTree = stadiumScreen.transform.Find("TreeContainer").gameObject;

        stadiumScreen.transform.Find("TreeContainer/Panel/Text").GetComponent<Text>().text = Translation.GetText("stadium");

        stadiumScreen.transform.Find("ToggleButton/Image").gameObject.SetActive(stadiumBuilder.activeSelf);
        // The label names the panel the button leads to, and the image shows only while the
        // builder is active.
        stadiumScreen.transform.Find("ToggleButton/Text").GetComponent<Text>().text = treeContainer.activeSelf ? Translation.GetText("stadium-builder") : Translation.GetText("assign-points");
    }

}
