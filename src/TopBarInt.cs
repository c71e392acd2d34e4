/*
 * Top bar for the international mode. It shows the manager name and either the managed country or
 * an opposing one. Init looks up the child objects on its first call and redraws the managed
 * team's name and flag only when the managed club changes. ShowManagedTeam and ShowUnManagedTeam
 * switch which pair is visible and rely on Init having cached those objects.
 */
using UnityEngine;
using UnityEngine.UI;
public class TopBarInt:UnityEngine.MonoBehaviour {
    /// <summary>
    /// -1 matches no club, so the first Init always draws the managed team.
    /// </summary>
    private int managedClubID=-1;
    private int unmanagedClubID;
    /// <summary>
    /// Guards the one-time child lookup in Init.
    /// </summary>
    private bool runOnce=false;
    private UnityEngine.GameObject teamLogo;
    private UnityEngine.GameObject oppTeamLogo;
    private UnityEngine.GameObject teamName;
    private UnityEngine.GameObject oppTeamName;
    private UnityEngine.GameObject pageName;
    private UnityEngine.GameObject oppPageName;
    private UnityEngine.GameObject managerName;
    private void awake() {
        this.Init();
    }

    private void Start() {
        return ;
    }

    public void Init() {
        if (!this.runOnce) {
            this.teamLogo=this.transform.Find("TeamLogo").gameObject;
            this.oppTeamLogo=this.transform.Find("OppClubLogo").gameObject;
            this.teamName=this.transform.Find("TeamName").gameObject;
            this.oppTeamName=this.transform.Find("OppTeamName").gameObject;
            this.pageName=this.transform.Find("PageName").gameObject;
            this.oppPageName=this.transform.Find("OppPageName").gameObject;
            this.managerName=this.transform.Find("Manager").gameObject;
            this.runOnce=true;
        }

        // Uses the first ManagedClub entry.
        int currClub=InternationalGame.Instance.ManagedClub[0].ClubID;
        // The manager name is rewritten on every call, unlike the team name and flag below.
        this.managerName.transform.Find("managerName").GetComponent<UnityEngine.UI.Text>().text=ManagerData.GetName(InternationalGame.Instance.g_currUser);
        if (this.managedClubID!=currClub) {
            var teamData=InternationalGame.Instance.g_InternationalTeamData[currClub];
            this.teamName.GetComponent<UnityEngine.UI.Text>().text=InternationalClub.GetName(currClub);
            this.teamLogo.transform.Find("TeamLogo-Img").GetComponent<UnityEngine.UI.Image>().sprite=ImageController.GetCountryFlag(CountryData.GetCode(currClub));
            this.managedClubID=currClub;
        }

        return ;
    }

    public void ShowManagedTeam() {
        this.teamLogo.SetActive(true);
        this.teamName.SetActive(true);
        this.oppTeamLogo.SetActive(false);
        this.oppTeamName.SetActive(false);
        return ;
    }

    /// <summary>
    /// Puts clubID's name and flag in the opposing slots, then hides the managed team's logo and
    /// name.
    /// </summary>
    public void ShowUnManagedTeam(int clubID) {
        if (clubID==0) {
            this.unmanagedClubID=0;
        }

        this.oppTeamName.GetComponent<UnityEngine.UI.Text>().text=InternationalClub.GetName(clubID);
        this.oppTeamLogo.transform.Find("ClubLogo-Img").GetComponent<UnityEngine.UI.Image>().sprite=ImageController.GetCountryFlag(CountryData.GetCode(clubID));
        this.unmanagedClubID=clubID;
        this.teamLogo.SetActive(false);
        this.teamName.SetActive(false);
        this.oppTeamLogo.SetActive(true);
        this.oppTeamName.SetActive(true);
        return ;
    }

}
