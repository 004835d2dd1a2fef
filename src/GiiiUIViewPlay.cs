/*
 * Each method sets whether one play button accepts input. The buttons arrive through serialized
 * fields, and GetGiiUI finds this view by its GameObject's name, "PlayUI".
 */
using UnityEngine;
using UnityEngine.UI;

// "PlayUI" のビュー：アクションボタンの有効・無効を切り替える
public class GiiiUIViewPlay : GiiUIViewBase
{
    [SerializeField] private Button DrinkButton;
    [SerializeField] private Button GrandSitButton;
    [SerializeField] private Button RelaseItemButton;

    public void Drinkable(bool bEnable)
    {
        DrinkButton.interactable = bEnable;
    }

    public void GrandSitable(bool bEnable)
    {
        GrandSitButton.interactable = bEnable;
    }

    public void RelaseItem(bool bEnable)
    {
        RelaseItemButton.interactable = bEnable;
    }
}
