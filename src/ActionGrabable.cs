/*
 * Moves a world object from the scene into the player's backpack when it is activated. Hovering
 * shows its group name, or a not-yet message when grabbing is disabled. grabedEvent tells a
 * listener how the object left the scene: true when it was grabbed, false when it was destroyed
 * any other way. The player and item displayer are static and shared by all instances.
 */
using UnityEngine;

namespace SpaceCraft
{
    [RequireComponent(typeof(WorldObjectAssociated))]
    public class ActionGrabable : Actionnable
    {
        /// <summary>
        /// When false, hovering a grabbable object shows no name.
        /// </summary>
        public bool showNameOnHover = true;
        private static PlayerMainController playerSource;
        private static ItemWorldDislpayer itemWorldDisplayer;
        private bool canGrab = true;
        /// <summary>
        /// Called with the world object and true after a grab, or with false when the object is
        /// destroyed without one.
        /// </summary>
        public Grabed grabedEvent;


        private void InitIfNeeded()
        {
            if (playerSource == null)
            {
                playerSource = Managers.GetManager<PlayersManager>().GetActivePlayerController();
                itemWorldDisplayer = Managers.GetManager<DisplayersHandler>().GetItemWorldDislpayer();
            }
            InEditorVerifications();
        }


        public override void OnAction()
        {
            InitIfNeeded();
            if (GetComponent<WorldObjectAssociated>() == null) { return; }
            // A full backpack refuses the grab and shows a one-second hint.
            if (playerSource.GetPlayerBackpack().GetInventory().IsFull())
            {
                Managers.GetManager<BaseHudHandler>().DisplayCursorText("UI_InventoryFull", 1);
                return;
            }
            Grab();
        }

        private void Grab()
        {
            if (!canGrab) { return; }
            WorldObject wo = GetComponent<WorldObjectAssociated>().GetWorldObject();
            // Unity destroys the object at the end of the frame, so the code below can still use
            // this component and its world object.
            Destroy(gameObject);
            playerSource.GetPlayerBackpack().GetInventory().AddItem(wo);
            // The save flag is cleared so the object is saved in the inventory.
            wo.SetDontSaveMe(false);
            playerSource.GetPlayerAudio().PlayGrab();
            itemWorldDisplayer.Hide();
            if (grabedEvent != null) { grabedEvent(wo, true); }
            // Cleared after the true call, so the OnDestroy that follows this grab does not report
            // a second, false removal.
            grabedEvent = null;           
        }

        private void OnDestroy()
        {
            // Fires only if no grab consumed the event first.
            WorldObject wo = GetComponent<WorldObjectAssociated>().GetWorldObject();
            if (grabedEvent != null && wo != null)
            {
                grabedEvent(wo, false);
            }
        }

        public override void OnHover()
        {
            WorldObjectAssociated worldObjectAssociated = GetComponent<WorldObjectAssociated>();
            if (worldObjectAssociated == null)
            {
                return;
            }
            InitIfNeeded();
            if (!canGrab) 
            {
                // While grabbing is disabled, a localized message replaces the name and
                // base.OnHover is skipped.
                itemWorldDisplayer.ShowTo(Localization.GetLocalizedString("Ui_can_recolt_yet"), gameObject.transform.position, playerSource.gameObject.GetComponentInChildren<Camera>().gameObject);
                return; 
            }
            if (worldObjectAssociated.GetWorldObject() != null && showNameOnHover)
            {
                string finalString = Readable.GetGroupName(worldObjectAssociated.GetWorldObject().GetGroup());
                itemWorldDisplayer.ShowTo(finalString, gameObject.transform.position, playerSource.gameObject.GetComponentInChildren<Camera>().gameObject);
            }
            base.OnHover();
        }

        public override void OnHoverOut()
        {
            itemWorldDisplayer.Hide();
            base.OnHoverOut();
        }

        public void SetShowNameOnHover(bool _show)
        {
            showNameOnHover = _show;
        }

        /// <summary>
        /// Turning this off blocks Grab silently and changes the hover text. OnAction still runs
        /// its inventory check first.
        /// </summary>
        public void SetCanGrab(bool _canGrab)
        {
            canGrab = _canGrab;
        }

        public bool GetCanGrab()
        {
            return canGrab;
        }

        private void InEditorVerifications()
        {
        }
    }
}
