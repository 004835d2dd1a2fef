using UnityEngine;

// UIビューの基底クラス
public class GiiUIViewBase : MonoBehaviour
{
}
