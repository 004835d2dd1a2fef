/*
 * Declares ActionDef, the avatar actions the tests pass to UpdateAction.
 */
using UnityEngine;

public class GiiAnimController : MonoBehaviour
{
    public enum ActionDef { IDLE, WALK, RUN, SIT, FLOAT, SWIM }
}
