/*
 * Asset holder for the game's audio clips, grouped under inspector headers for player actions,
 * footsteps, UI, misc, construction, energy, alerts and tutorial; it has no behaviour of its own.
 * GlobalAudioHandler fetches it as a manager and plays its UI, alert, drop and cant-do clips.
 * Footsteps hold a list per surface, plus one for swimming, rather than single clips.
 */
using System.Collections.Generic;
using UnityEngine;


namespace SpaceCraft
{
    public class AudioResourcesHandler : MonoBehaviour
    {
        [Header("Player")]
        public AudioClip playerConsumeWater;
        public AudioClip playerConsumeOxygen;
        public AudioClip playerGrab;
        public AudioClip playerFallDamage;
        [Header("Footsteps")]
        public List<AudioClip> walkOnSand;
        public List<AudioClip> walkOnMetal;
        public List<AudioClip> walkOnWater;
        public List<AudioClip> walkOnWood;
        public List<AudioClip> swimming;
        [Header("Ui")]
        public AudioClip uiHoverSound;
		public AudioClip uiTransferSound;
		public AudioClip uiOpenSound;
		public AudioClip uiCloseSound;
		public AudioClip uiSelectElement;
        [Header("Misc")]
        public AudioClip recoltSound;
        public AudioClip alertLowSound;
        public AudioClip alertCriticalSound;
        public AudioClip changeTool;
        public AudioClip drop;
        public AudioClip cantDo;
        [Header("Construction")]
        public AudioClip buildGhost;
        public AudioClip createGhost;
        [Header("Energy")]
        public AudioClip energyLack;
        public AudioClip energyRestored;
        [Header("Alerts")]
        public AudioClip alertUnlockableUnlocked;
        [Header("Tutorial")]
        public AudioClip alertTutorialCheck;
    }
}
