/*
 * Keeps the player's timed effects and an icon for each one under listOfEffects. ActivateEffect
 * adds an effect and clones the hidden template icon, starting the DecreaseEffects coroutine when
 * the list goes from empty to one entry. That loop ticks each effect down once per second, updates
 * its icon's fill, and removes both the effect and its icon when time runs out. The effect list
 * and the icon list stay index-aligned.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace SpaceCraft
{
    public class PlayerEffects : MonoBehaviour
    {
        public GameObject listOfEffects;
        private GameObject effectVisualContainer;
        private List<ActiveEffectOnPlayer> activeEffects = new List<ActiveEffectOnPlayer>();
        private List<UiActiveEffectIcon> activeEffectsUi = new List<UiActiveEffectIcon>();
        /// <summary>
        /// Seconds between ticks, and also the amount subtracted from each duration per tick.
        /// </summary>
        private int decreaseEffectsEvery = 1;

        private void Start()
        {
            // The first child is a template; it is hidden and cloned for each new icon.
            var visualEffectGameObject = listOfEffects.transform.GetChild(0).gameObject;
            effectVisualContainer = visualEffectGameObject;
            visualEffectGameObject.SetActive(false);
        }

        public void ActivateEffect(EffectOnPlayer _effectOnPlayer)
        {
            var newEffectOnActive = new ActiveEffectOnPlayer(_effectOnPlayer);

            activeEffects.Add(newEffectOnActive);
            CreateNewEffectUi(_effectOnPlayer);

            // A loop is already running whenever the list was non-empty, so one starts only for
            // the first effect.
            if (activeEffects.Count == 1)
            {
                StartCoroutine(DecreaseEffects(decreaseEffectsEvery));
            }
        }

        private IEnumerator DecreaseEffects(float timeRepeat)
        {
            while (true)
            {
                // Walks backwards so RemoveAt keeps the lower indices valid in both lists.
                for (int i = activeEffects.Count - 1; i > -1; i--)
                {
                    var currentEffect = activeEffects[i];
                    currentEffect.SetDurationLeft(currentEffect.GetDurationLeft() - decreaseEffectsEvery);
                    // Fraction of the duration left. For example, 30 of 60 seconds gives 0.5.
                    var currentRemainingDurationPerc = (float)currentEffect.GetDurationLeft() / (float)currentEffect.GetActiveEffect().GetEffectDuration();
                    activeEffectsUi[i].SetDurationAmount(currentRemainingDurationPerc);
                    if (currentEffect.GetDurationLeft() <= 0)
                    {
                        activeEffects.Remove(currentEffect);
                        Destroy(activeEffectsUi[i].gameObject);
                        activeEffectsUi.RemoveAt(i);
                    }
                }

                // Once no effects are left, this loop ends. The next
                // ActivateEffect starts it again.
                if (activeEffects.Count == 0) yield break;

                yield return new WaitForSeconds(timeRepeat);
            }
        }

        public ActiveEffectOnPlayer GetActiveFirstEffectOfType(DataConfig.EffectOnPlayerType _effect)
        {
            foreach (var effect in activeEffects)
            {
                if (effect.GetActiveEffect().GetEffectType() == _effect) return effect;
            }
            // Returns the earliest added effect of the type, or null if there is none.
            return null;
        }

        private void CreateNewEffectUi(EffectOnPlayer _effectOnPlayer)
        {
            var effectIcon = Instantiate(effectVisualContainer, listOfEffects.transform);
            effectIcon.SetActive(true);
            var image = effectIcon.GetComponent<UiActiveEffectIcon>();
            image.SetImage(_effectOnPlayer.GetEffectIcon());
            activeEffectsUi.Add(image);
        }
    }
}
