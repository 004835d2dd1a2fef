/*
 * Global facade over the scene's GiiUIController. The single instance is created by the static
 * field initializer, and its constructor looks up the controller object by name just once. If no
 * controller exists at that moment, it is never looked up again, and the forwarding methods return
 * a default (null, false, Noon) or do nothing. UpdateAction combines an animation action with an
 * Animator's GiiStateManager flags to set the play view's drink, ground-sit and release-item
 * buttons.
 */
using UnityEngine;

public class GiiUI
{
    private static GiiUI _instance = new GiiUI();
    private GiiUIController _controller;

    public static GiiUI getInstance()
    {
        return _instance;
    }

    /// <summary>
    /// Kept here and not forwarded, so it works even without a controller.
    /// </summary>
    float _fontSize = 12.0f;

    private GiiUI()
    {
        // GameObject.Find sees only active objects, so the controller must be active when the
        // instance is first created.
        var obj = GameObject.Find("GiiUIController");
        if(obj != null)
        {
            _controller = obj.GetComponent<GiiUIController>();
        }
    }

    public GiiUIController Controller()
    {
        return _controller;    
    }

    public GiiUIViewBase GetGiiUI(string prefabName)
    {
        if(_controller == null)
        {
            return null;
        }
        return _controller.GetGiiUI(prefabName);
    }

    public bool IsHitMenu(Vector2 position)
    {
        if(_controller == null)
        {
            return false;
        }

        return _controller.IsHitMenu(position);
    }
    public float GetFontSize()
    {
        return _fontSize;
    }

    public void SetFontSize(float fontSize)
    {
        _fontSize = fontSize;
    }

    public GiiUIController.SkyState SkyState()
    {
        if(_controller == null)
        {
            return GiiUIController.SkyState.Noon;
        }
        return _controller._skyState;
    }

    public void SetSkyState(GiiUIController.SkyState skyState, bool bNeedSync)
    {
        if(_controller == null)
        {
            return;
        }
        _controller.SetSkyState(skyState, bNeedSync);
    }

    public void SetAudioVolume(string name, float volume)
    {
        if (_controller == null)
        {
            return;
        }

        _controller.SetAudioVolume(name, volume);
    }

    public void OnRecieveMessage(GameObject sender, string message)
    {
        if(_controller == null)
        {
            return;
        }

        _controller.OnRecieveMessage(sender, message);
    }

    /// <summary>
    /// Expects "PlayUI" to be a GiiiUIViewPlay.
    /// </summary>
    public void UpdateAction(GiiAnimController.ActionDef action, Animator animator)
    {
        if(_controller == null)
        {
            return;
        }

        //立ち止まっていたら、飲み物ボタン有効・移動中は無効
        GiiiUIViewPlay playView = (GiiiUIViewPlay)_controller.GetGiiUI("PlayUI");
        // Later checks override earlier ones, so their order decides the result. For example, IDLE
        // while sitting on a chair without an item first enables drink and ground-sit; the chair
        // check then turns ground-sit and release off and drink back on, and the last check keeps
        // drink on. SIT and other unlisted actions change nothing in this switch.
        switch (action)
        {
            case GiiAnimController.ActionDef.IDLE:
                playView.Drinkable(true);
                playView.GrandSitable(true);
                break;
            case GiiAnimController.ActionDef.WALK:
            case GiiAnimController.ActionDef.RUN:
            case GiiAnimController.ActionDef.FLOAT:
            case GiiAnimController.ActionDef.SWIM:
                playView.Drinkable(false);
                playView.GrandSitable(false);
                break;
        }
        //アイテム持ってたら、放すボタン有効
        if (GiiStateManager.getInstance(animator).HoldingItem)
        {
            playView.RelaseItem(true);
            playView.Drinkable(false);
        }
        //座ってたら、放すボタン無効
        if (GiiStateManager.getInstance(animator).SitChair)
        {
            playView.RelaseItem(false);
            playView.GrandSitable(false);
            if(GiiStateManager.getInstance(animator).HoldingItem == false && action == GiiAnimController.ActionDef.IDLE)
            {
                playView.Drinkable(true);
            }
        }

        if(GiiStateManager.getInstance(animator).SitGrand) 
        {
            playView.RelaseItem(false);
            playView.Drinkable(false);
            playView.GrandSitable(false);
        }

        // Drinking overrides everything: drink is forced off and the final enable step is skipped.
        if (GiiStateManager.getInstance(animator).Drinking)
        {
            playView.Drinkable(false);
            return;
        }

        //持たない・座らない・直立状態なら飲み物ボタン有効
        if (GiiStateManager.getInstance(animator).HoldingItem == false && GiiStateManager.getInstance(animator).SitGrand == false)
        {
            if(action == GiiAnimController.ActionDef.IDLE || action == GiiAnimController.ActionDef.SIT)
            {
                playView.Drinkable(true);
            }
        }

    }

    public void ProgressStart(string caption)
    {
        if(_controller == null)
        {
            return;
        }

        _controller.ProgressStart(caption);
    }

    public void ProgressEnd()
    {
        if (_controller == null)
        {
            return;
        }

        _controller.ProgressEnd();
    }

    /// <summary>
    /// Returns false without a controller; otherwise passes the controller's result through.
    /// </summary>
    public bool UpdateWhiteoutIntensity(bool bRaise)
    {
        if(_controller == null)
        {
            return false;
        }

        return _controller.UpdateWhiteoutIntensity(bRaise);
    }
}
