/*
 * Base behaviour for a timed scene effect tied to a story event. While the component is enabled,
 * eventState climbs from 0 toward 1 at eventSpeed per second, driving sounds, particles and camera
 * shake. Enabling it starts the run, either from AnEventHasBeenTriggered when the linked story
 * event fires or from StartEvent. Subclasses react through the UpdateEvent and OnEventUpdating
 * hooks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{

    public class GameEvent : MonoBehaviour
    {
        public float eventSpeed;
        [Range(0, 1)]
        public float eventState;
        public float screenShake;

        public List<ParticleSystem> particlesOnEvent;
        public List<AudioSource> soundsOnEvent;
        public StoryEventData linkedStoryEvent;

        /// <summary>
        /// These are static, so every GameEvent shares the handler and camera shake fetched by the
        /// most recent Start.
        /// </summary>
        static StoryEventsHandler storyEventsHandler;
        static PlayerCameraShake playerCameraShake;

        public void Start()
        {
            storyEventsHandler = Managers.GetManager<StoryEventsHandler>();
            playerCameraShake = Managers.GetManager<PlayersManager>().GetActivePlayerController().GetPlayerCameraShake();

            storyEventsHandler.RegisterGameEvent(this);

            eventState = 0;


            // Runs the subclass hook once at state 0, so the scene shows its before-event look.
            UpdateEvent();

            // Both branches disable the component. With a linked story event the coroutine keeps
            // running, because disabling a MonoBehaviour does not stop its coroutines.
            if (linkedStoryEvent != null)
            {
                StartCoroutine(CheckIfAlreadyTriggered(0.1f));
                this.enabled = false;
            }
            else
            {
                this.enabled = false;
            }
        }


        /// <summary>
        /// Polls every timeRepeat seconds until the handler has loaded story state. It then jumps
        /// straight to state 1 if the event already fired, and stops itself.
        /// </summary>
        IEnumerator CheckIfAlreadyTriggered(float timeRepeat)
        {
            while (true)
            {
                if (storyEventsHandler.GetHasInitedStoryEvent())
                {
                    if (storyEventsHandler.EventHasBeenTriggered(linkedStoryEvent))
                    {
                        eventState = 1;
                        UpdateEvent();
                    }
                    this.enabled = false;
                    StopAllCoroutines();
                }



                yield return new WaitForSeconds(timeRepeat);
            }
        }


        /// <summary>
        /// Runs only while enabled. With eventSpeed 0.25 the state reaches 1 in 4 seconds; shaking
        /// is requested below 0.1 and turned off from 0.95, where volumes fall by 1 per second.
        /// </summary>
        private void Update()
        {
            eventState += eventSpeed * Time.deltaTime;


            if (screenShake > 0 && eventState < 0.1f)
            {
                playerCameraShake.SetShaking(true, screenShake);
            }

            if (eventState >= 0.95f)
            {
                foreach (AudioSource AS in soundsOnEvent)
                {
                    AS.volume -= Time.deltaTime;
                }
                playerCameraShake.SetShaking(false);

            }
            if (eventState >= 1)
            {
                StopEvent();
                this.enabled = false;
            }

            UpdateEvent();
        }


        public virtual void AnEventHasBeenTriggered(StoryEventData _storyEvent)
        {
            if (_storyEvent == linkedStoryEvent)
            {
                this.enabled = true;
            }
        }

        /// <summary>
        /// Enables the run locally and also asks the story handler to launch the linked event.
        /// </summary>
        public void StartEvent() // used bu code or by seeting event in inspector
        {
            this.enabled = true;
            Managers.GetManager<StoryEventsHandler>().LaunchSpecificStoryEventEvent(linkedStoryEvent, null);
        }
        /// <summary>
        /// Restarts any sound or particle system that is not playing, so a subclass calling this
        /// every update keeps effects going until StopEvent.
        /// </summary>
        public virtual void OnEventUpdating()
        {

            foreach (AudioSource AS in soundsOnEvent)
            {
                if (!AS.isPlaying)
                {
                    AS.Play();
                }
            }

            foreach (ParticleSystem PS in particlesOnEvent)
            {
                if (!PS.isPlaying)
                {
                    PS.Play();
                }
            }
        }

        void StopEvent()
        {
            foreach (AudioSource AS in soundsOnEvent)
            {
                AS.Stop();
            }

            foreach (ParticleSystem PS in particlesOnEvent)
            {
                PS.Stop();
            }
        }

        public virtual void UpdateEvent()
        {

        }

        void OnDestroy()
        {
            storyEventsHandler.UnRegisterGameEvent(this);
        }
    }
}
