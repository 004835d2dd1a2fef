using UnityEngine;
using UnityEngine.UI;

public class GiiUIController : MonoBehaviour
{
    public enum SkyState { Dawn, Noon, Cloudy, Dusk, Night }

    public SkyState _skyState = SkyState.Noon;

    [SerializeField] private GiiSoundController SoundController;
    [SerializeField] private RectTransform MenuRect;
    [SerializeField] private GameObject ProgressPanel;
    [SerializeField] private Text ProgressText;
    [SerializeField] private Text MessageText;
    [SerializeField] private CanvasGroup Whiteout;

    // ホワイトアウトの1回あたりの変化量
    private const float WhiteoutStep = 0.05f;

    /// <summary>
    /// Returns the view among the children whose GameObject has that name, or null.
    /// </summary>
    public GiiUIViewBase GetGiiUI(string prefabName)
    {
        foreach (var view in GetComponentsInChildren<GiiUIViewBase>())
        {
            if (view.gameObject.name == prefabName)
            {
                return view;
            }
        }
        return null;
    }

    public bool IsHitMenu(Vector2 position)
    {
        return RectTransformUtility.RectangleContainsScreenPoint(MenuRect, position);
    }

    public void SetSkyState(SkyState skyState, bool bNeedSync)
    {
        _skyState = skyState;
        //同期が必要なら環境音を空の状態に合わせる
        if (bNeedSync)
        {
            SoundController.EnableSound(skyState);
        }
    }

    /// <summary>
    /// Nothing changes when no GameObject of that name carries an AudioSource.
    /// </summary>
    public void SetAudioVolume(string name, float volume)
    {
        var obj = GameObject.Find(name);
        var audio = obj == null ? null : obj.GetComponent<AudioSource>();
        if (audio != null)
        {
            audio.volume = volume;
        }
    }

    public void OnRecieveMessage(GameObject sender, string message)
    {
        MessageText.text = sender.name + ": " + message;
    }

    public void ProgressStart(string caption)
    {
        ProgressText.text = caption;
        ProgressPanel.SetActive(true);
    }

    public void ProgressEnd()
    {
        ProgressPanel.SetActive(false);
    }

    /// <summary>
    /// Moves the alpha one step toward 1 (raise) or 0 (lower), and returns true once it is there.
    /// </summary>
    public bool UpdateWhiteoutIntensity(bool bRaise)
    {
        float target = bRaise ? 1.0f : 0.0f;
        Whiteout.alpha = Mathf.MoveTowards(Whiteout.alpha, target, WhiteoutStep);
        return Whiteout.alpha == target;
    }
}
