/*
 * Builds by hand the objects a loaded scene would hold. The UI controller gets a PlayUI view whose
 * three buttons are children set into its private fields, a hidden progress panel, message text, a
 * whiteout group at alpha 0 and a 200 by 100 menu rectangle. A sound controller gets three audio
 * sources as children named after its fields. A map carries both the streaming and the navmesh
 * manager, each given the player's transform. The controller's own references are set only after
 * the objects they point to exist.
 */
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
        Drink = Field<Button>(play, "DrinkButton");
        GrandSit = Field<Button>(play, "GrandSitButton");
        RelaseItem = Field<Button>(play, "RelaseItemButton");

        ProgressPanel.transform.SetParent(ui.transform);
        ProgressPanel.SetActive(false);
        ProgressText = Child("ProgressText", ProgressPanel).AddComponent<Text>();
        MessageText = Child("MessageText", ui).AddComponent<Text>();
        Whiteout = Child("Whiteout", ui).AddComponent<CanvasGroup>();
        Whiteout.alpha = 0f;
        var menu = Child("Menu", ui).AddComponent<RectTransform>();
        // With this rectangle a screen point such as (10, 10) hits the menu and (300, 10) does
        // not, since x must stay below 200.
        menu.rect = new Rect(0, 0, 200, 100);

        Sound = new GameObject("Sound").AddComponent<GiiSoundController>();
        Noon = Field<AudioSource>(Sound, "SoundNoon");
        Evening = Field<AudioSource>(Sound, "SoundEvening");
        Night = Field<AudioSource>(Sound, "SoundNight");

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

    // A child named after the owner's [SerializeField] field, carrying the component it references
    static T Field<T>(Component owner, string fieldName) where T : Component, new()
    {
        // Naming the child after the field lets GameObject.Find reach it, as
        // SetAudioVolume("SoundEvening") does. The name must also match the field exactly, or
        // Serialize's GetField lookup yields null.
        var component = Child(fieldName, owner.gameObject).AddComponent<T>();
        EngineStandIn.Serialize(owner, fieldName, component);
        return component;
    }

    public static GameObject Child(string name, GameObject parent)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }
}
