using UnityEngine;
using UnityEngine.UI;

// The scene as Unity would load it, its [SerializeField] references set through EngineStandIn
public class Scene
{
    public GameObject Player = new GameObject("Player");
    public GiiMapStreamingManager Map;
    public GiiSoundController Sound;
    public AudioSource Noon, Evening, Night;
    public Button Drink, GrandSit, RelaseItem;
    public GameObject ProgressPanel = new GameObject("ProgressPanel");
    public Text ProgressText, MessageText;
    public CanvasGroup Whiteout;

    public Scene()
    {
        var ui = new GameObject("GiiUIController");
        var controller = ui.AddComponent<GiiUIController>();
        var play = Child("PlayUI", ui).AddComponent<GiiiUIViewPlay>();
        Drink = Child("DrinkButton", play.gameObject).AddComponent<Button>();
        GrandSit = Child("GrandSitButton", play.gameObject).AddComponent<Button>();
        RelaseItem = Child("RelaseItemButton", play.gameObject).AddComponent<Button>();
        EngineStandIn.Serialize(play, "DrinkButton", Drink);
        EngineStandIn.Serialize(play, "GrandSitButton", GrandSit);
        EngineStandIn.Serialize(play, "RelaseItemButton", RelaseItem);

        ProgressPanel.transform.SetParent(ui.transform);
        ProgressPanel.SetActive(false);
        ProgressText = Child("ProgressText", ProgressPanel).AddComponent<Text>();
        MessageText = Child("MessageText", ui).AddComponent<Text>();
        Whiteout = Child("Whiteout", ui).AddComponent<CanvasGroup>();
        Whiteout.alpha = 0f;
        var menu = Child("Menu", ui).AddComponent<RectTransform>();
        menu.rect = new Rect(0, 0, 200, 100);

        Sound = new GameObject("Sound").AddComponent<GiiSoundController>();
        Noon = Child("SoundNoon", Sound.gameObject).AddComponent<AudioSource>();
        Evening = Child("SoundEvening", Sound.gameObject).AddComponent<AudioSource>();
        Night = Child("SoundNight", Sound.gameObject).AddComponent<AudioSource>();
        EngineStandIn.Serialize(Sound, "SoundNoon", Noon);
        EngineStandIn.Serialize(Sound, "SoundEvening", Evening);
        EngineStandIn.Serialize(Sound, "SoundNight", Night);

        EngineStandIn.Serialize(controller, "SoundController", Sound);
        EngineStandIn.Serialize(controller, "MenuRect", menu);
        EngineStandIn.Serialize(controller, "ProgressPanel", ProgressPanel);
        EngineStandIn.Serialize(controller, "ProgressText", ProgressText);
        EngineStandIn.Serialize(controller, "MessageText", MessageText);
        EngineStandIn.Serialize(controller, "Whiteout", Whiteout);

        var map = new GameObject("Map");
        Map = map.AddComponent<GiiMapStreamingManager>();
        Map.playerTransform = Player.transform;
        map.AddComponent<GiiNavMeshSurfaceManager>()._playerTransform = Player.transform;
    }

    public static GameObject Child(string name, GameObject parent)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }
}
