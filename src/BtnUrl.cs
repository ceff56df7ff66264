/*
 * Opens external links from UI buttons: a privacy policy page, this app's own store page, or the
 * developer's store listing. Start reduces Application.companyName to a lowercase key with no
 * spaces, and both public methods switch on that key to pick a hard-coded URL, so Start must have
 * run before either is called. OpenPolicy prefers the URL from GBNHZinit.GetPrivacyPolicyUrl and
 * uses its table only as a fallback. OpenGameURL picks between the app's own page and the
 * developer listing by the serialized isMoreGames flag, and in the latter case first calls a
 * controller singleton chosen by the loaded scene.
 */
using UnityEngine;

public class BtnUrl : MonoBehaviour
{
    /// <summary>
    /// Set per button in the inspector: false sends OpenGameURL to this app's own store page, true
    /// to the developer's listing.
    /// </summary>
    [SerializeField]
    bool isMoreGames;

    /// <summary>
    /// Normalized company key; null until Start runs, and then no named case in either switch
    /// matches it.
    /// </summary>
    string companyName;

    public void Start()
    {
        // Lowercases, trims outer whitespace and removes every space character, so "My Studio "
        // becomes "mystudio"; tabs or other characters inside the name are kept, so case keys must
        // be written in exactly this form.
        companyName = Application.companyName.ToLower().Trim().Replace(" ", string.Empty);
    }

    /// <summary>
    /// Relies on Start having set companyName for the fallback table to match.
    /// </summary>
    public void OpenPolicy()
    {
        // The URL supplied at runtime wins whenever it is at least 10 characters long.
        string path = GBNHZinit.GetPrivacyPolicyUrl();
        // Anything shorter, an empty string included, is treated as no usable URL and replaced
        // from the table below; a 5-character value, for example, falls through to the switch.
        if(path.Length < 10)
        {
            // Each case maps one normalized company key to its policy page. A key with no case
            // leaves path as the short value returned above, and that value is still opened.
            switch(companyName)
            {
                case "mobilehero":
                    // The URLs in this table are fixed strings; changing a company's policy page
                    // means editing its case here.
                    path = "https://site01.example/mobilehero/single-post/2017/02/16/MOBILE-HERO-PRIVACY-POLICY";
                    break;
                case "assassinrevenge":
                    path = "http://site02.example/assassinrevenge/single-post/2017/03/23/ASSASSIN-REVENGE-PRIVACY-POLICY";
                    break;
                case "bigmadgames":
                    path = "https://site03.example/bigmadgames/single-post/2017/02/16/BIG-MAD-GAMES-PRIVACY-POLICY";
                    break;
                case "brosgames":
                    path = "https://site04.example/brosgames/single-post/2017/02/16/BROS-GAMES-PRIVACY-POLICY";
                    break;
                case "cartoonworldgames":
                    path = "https://site05.example/cartoonworldgames/single-post/2017/02/16/CARTOON-WORLD-GAMES-PRIVACY-POLICY";
                    break;
                case "clickbangplay":
                    path = "https://site06.example/clickbangplay/single-post/2017/02/16/CLICK-BANG-PLAY-PRIVACY-POLICY";
                    break;
                case "furygamesteam":
                    path = "http://site07.example/furygamesteam/single-post/2017/03/27/FURY-GAMES-TEAM-PRIVACY-POLICY";
                    break;
                case "epicmobilestudio":
                    path = "https://site08.example/epicmobilestudio/single-post/2017/04/03/EPIC-MOBILE-STUDIO-PRIVACY-POLICY";
                    break;
                case "gamesarcade":
                    path = "http://site09.example/gamesarcade/single-post/2017/02/16/GAMES-ARCADE-PRIVACY-POLICY";
                    break;
                case "gamingfever":
                    path = "https://site10.example/gamingfever/single-post/2017/02/16/GAMING-FEVER-PRIVACY-POLICY";
                    break;
                case "lanridor":
                    path = "http://site11.example/lanridor/single-post/2017/02/16/LANRIDOR-PRIVACY-POLICY";
                    break;    
                case "goreality":
                    path = "https://site12.example/goreality/single-post/2017/02/16/GO-REALITY-PRIVACY-POLICY";
                    break; 
                case "infinitylanestudio":
                    path = "https://site13.example/infinitylanestudio/single-post/2017/02/16/INFINITY-LANE-STUDIO-PRIVACY-POLICY";
                    break; 
                case "innovategames":
                    path = "https://site14.example/innovategames/single-post/2017/02/16/INNOVATE-GAMES-PRIVACY-POLICY";
                    break;
                case "lifesimgames":
                    path = "https://site15.example/lifesimgames/single-post/2017/02/16/LIFE-SIM-GAMES-PRIVACY-POLICY";
                    break;
                case "mypocketgames":
                    path = "http://site16.example/mypocketgames/single-post/2017/02/16/MY-POCKET-GAMES-PRIVACY-POLICY";
                    break;
                case "pixelisland":
                    path = "https://site17.example/pixelisland/single-post/2017/02/16/PIXEL-ISLAND-PRIVACY-POLICY";
                    break;
                case "playunit":
                    path = "https://site18.example/playunit/single-post/2017/02/16/PLAY-UNIT-PRIVACY-POLICY";
                    break;
                case "playmechanics":
                    path = "http://site19.example/playmechanics/single-post/2017/02/16/PLAY-MECHANICS-PRIVACY-POLICY";
                    break;
                case "powergaming":
                    path = "https://site20.example/powergaming/single-post/2017/02/16/POWER-GAMING-PRIVACY-POLICY";
                    break;
                case "princessdiarygames":
                    path = "http://site21.example/princessdiarygames/single-post/2017/03/23/PRINCESS-DIARY-GAMES-PRIVACY-POLICY";
                    break;
                case "supersportteam":
                    path = "https://site22.example/supersportteam/single-post/2017/02/16/SUPER-SPORT-TEAM-PRIVACY-POLICY";
                    break;
                case "taigagames":
                    path = "https://site23.example/taigagames/single-post/2017/02/16/TAIGA-GAMES-PRIVACY-POLICY";
                    break;
                case "triggerteam":
                    path = "http://site24.example/triggerteam/single-post/2017/02/16/TRIGGER-TEAM-PRIVACY-POLICY";
                    break;
                case "virtual3dworlds":
                    path = "https://site25.example/virtual3dworld/single-post/2017/02/16/VIRTUAL-3D-WORLD-PRIVACY-POLICY";
                    break;  
                case "vrhero":
                    path = "https://site26.example/vrhero/single-post/2017/02/16/VR-HERO-PRIVACY-POLICY";
                    break;
                case "wildanimalsclan":
                    path = "http://site27.example/wildanimalsclan/single-post/2017/04/14/WILD-ANIMALS-CLAN-PRIVACY-POLICY";
                    break;
                case "wildanimalslife":
                    path = "https://site28.example/wildanimalslife/single-post/2017/02/16/WILD-ANIMALS-LIFE-PRIVACY-POLICY";
                    break;
                case "wonderanimals":
                    path = "https://site29.example/wonderanimals/single-post/2017/02/16/WONDER-ANIMALS-PRIVACY-POLICY";
                    break;
                case "worldofcubes":
                    path = "https://site30.example/worldofcubes/single-post/2017/02/16/WORLD-OF-CUBES-PRIVACY-POLICY";
                    break;
            }          
        }      
        // Opened in both branches, whether or not a fallback was found.
        Application.OpenURL(path);        
    }

    /// <summary>
    /// Unlike OpenPolicy there is no runtime URL source; every link comes from Application values
    /// or the switches below.
    /// </summary>
    public void OpenGameURL()
    {
        // Stays empty if no case below matches, and the empty string is then passed to OpenURL.
        string path = string.Empty;

        // Own-store-page branch: the link is built from Application.bundleIdentifier, this build's
        // package id, so it follows whatever app it runs in.
        if (!isMoreGames)
        {
            switch (companyName)
            {
                // The one key routed to the Amazon store; its app page takes the package id in the
                // p query parameter.
                case "amazinggames":
                    path = "http://www.amazon.com/gp/mas/dl/android?p=" + Application.bundleIdentifier;
                    break;
                default:
                    path = "market://details?id=" + Application.bundleIdentifier;
                    break;
            }
        }
        else
        {
            // Scene index 0 is the first scene in the build settings; any other index counts as
            // in-game. The call comes before the URL is chosen, so it fires even when no case
            // below matches.
            if (Application.loadedLevel == 0)
            {
                MenuFlurryControll.Instance.MG();
            }
            else
            {
                GameFlurryController.Instance.MGPause();
            }

            // Developer listing per key. Query strings encode spaces either as %20 or as +, both
            // of which decode to a space, so both forms appear.
            switch (companyName)
            {
                // This listing is reached through a brand search rather than a developer id.
                case "amazinggames":
                    path = "http://www.amazon.com/s/ref=bl_sr_mobile-apps?_encoding=UTF8&field-brandtextbin=Amazing%203D%20Games&node=2350149011";
                    break;
                case "mobilehero":
                    path = "https://play.google.com/store/apps/developer?id=MobileHero";
                    break;
                case "assassinrevenge":
                    path = "https://play.google.com/store/apps/developer?id=Assassin%20Revenge";
                    break;
                case "bigmadgames":
                    path = "https://play.google.com/store/apps/developer?id=Big%20Mad%20Games";
                    break;
                case "brosgames":
                    path = "https://play.google.com/store/apps/developer?id=BrosGames";
                    break;
                case "cartoonworldgames":
                    path = "https://play.google.com/store/apps/developer?id=Cartoon+World+Games";
                    break;
                case "clickbangplay":
                    path = "https://play.google.com/store/apps/developer?id=ClickBangPlay";
                    break;
                case "furygamesteam":
                    path = "https://play.google.com/store/apps/developer?id=Fury+Games+Team";
                    break;
                case "epicmobilestudio":
                    path = "https://play.google.com/store/apps/developer?id=Epic%20mobile%20studio";
                    break;
                case "gamesarcade":
                    path = "https://play.google.com/store/apps/developer?id=GamesArcade";
                    break;
                case "gamingfever":
                    path = "https://play.google.com/store/apps/developer?id=Gaming+Fever";
                    break;
                case "lanridor":
                    // The comma is left unescaped and spaces become +, both valid in a query
                    // string.
                    path = "https://play.google.com/store/apps/developer?id=LANRIDOR,+Llc";
                    break;    
                case "goreality":
                    path = "https://play.google.com/store/apps/developer?id=Go%20Reality";
                    break; 
                case "infinitylanestudio":
                    path = "https://play.google.com/store/apps/developer?id=Infinity+Lane+Studio";
                    break; 
                case "lifesimgames":
                    path = "https://play.google.com/store/apps/developer?id=Life%20Sim%20Games";
                    break;
                case "mypocketgames":
                    path = "https://play.google.com/store/apps/developer?id=MyPocketGames";
                    break;
                case "pixelisland":
                    path = "https://play.google.com/store/apps/developer?id=Pixel%20Island";
                    break;
                case "playunit":
                    path = "https://play.google.com/store/apps/developer?id=PlayUnit";
                    break;
                case "playmechanics":
                    path = "https://play.google.com/store/apps/developer?id=PlayMechanics";
                    break;
                case "powergaming":
                    path = "https://play.google.com/store/apps/developer?id=Power+Gaming";
                    break;
                case "princessdiarygames":
                    path = "https://play.google.com/store/apps/developer?id=Princess+Diary+Games";
                    break;
                case "supersportteam":
                    // This key uses the numeric dev?id= form of the developer page instead of a
                    // name.
                    path = "https://play.google.com/store/apps/dev?id=7778566107506675825";
                    break;
                case "taigagames":
                    path = "https://play.google.com/store/apps/developer?id=TaigaGames";
                    break;
                case "triggerteam":
                    path = "https://play.google.com/store/apps/developer?id=Trigger%20Team";
                    break;
                case "virtual3dworlds":
                    path = "https://play.google.com/store/apps/developer?id=Virtual+3D+Worlds";
                    break;  
                case "vrhero":
                    path = "https://play.google.com/store/apps/developer?id=VR+Hero";
                    break;
                case "wildanimalsclan":
                    path = "https://play.google.com/store/apps/developer?id=Wild+Animals+Clan";
                    break;
                case "wildanimalslife":
                    path = "https://play.google.com/store/apps/developer?id=Wild%20Animals%20Life";
                    break;
                case "wonderanimals":
                    path = "https://play.google.com/store/apps/developer?id=WonderAnimals";
                    break;
                case "worldofcubes":
                    // Also the numeric dev?id= form.
                    path = "https://play.google.com/store/apps/dev?id=8085854284522946035";
                    break;
            }
        }
        // No return value or error check; the link is fired once per call.
        Application.OpenURL(path);
    }
}
