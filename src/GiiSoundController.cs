/*
 * Plays the ambient track that matches a sky state by muting all three sources and then unmuting
 * one.
 */
using UnityEngine;

public class GiiSoundController : MonoBehaviour
{
    [SerializeField] private AudioSource SoundNoon;
    [SerializeField] private AudioSource SoundEvening;
    [SerializeField] private AudioSource SoundNight;

    /// <summary>
    /// Dawn shares the night track and Cloudy shares the noon track; any state not listed leaves
    /// all three muted.
    /// </summary>
    public void EnableSound(GiiUIController.SkyState state)
    {
        SoundNoon.mute = true;
        SoundEvening.mute = true;
        SoundNight.mute = true;

        switch (state)
        {
            case GiiUIController.SkyState.Dawn:
            case GiiUIController.SkyState.Night:
                SoundNight.mute = false;
                break;

            case GiiUIController.SkyState.Noon:
            case GiiUIController.SkyState.Cloudy:
                SoundNoon.mute = false;
                break;

            case GiiUIController.SkyState.Dusk:
                SoundEvening.mute = false;
                break;
        }
    }
}
