/*
 * Lists the other teleporters in the world so the player can pick one, then plays the interaction
 * on both ends and moves the player there. SetTeleporter must be called first: it stores the
 * source interactive and the active player that the list and the click handler use. A click closes
 * all windows at once and moves the player 1.25 seconds later.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    public class UiWindowTeleporter : UiWindow
    {
        public UiClickList uiClickList;
        public GroupData teleporterGroup;
        public GameObject alertNoFuel;
        public GameObject alertNoTeleporter;
        public GroupList uiGroupList;
        private List<WorldObject> teleporters;
        private ActionnableInteractive actionnableInteractive;
        private WorldObject teleporterToGo;
        private PlayerMainController player;

        public override DataConfig.UiType GetUiIdentifier()
        {
            uiIdentifier = DataConfig.UiType.Teleporter;
            return uiIdentifier;
        }

        public override void OnOpen()
        {
            base.OnOpen();
        }

        public void SetTeleporter(ActionnableInteractive _actionnableInteractive)
        {
            actionnableInteractive = _actionnableInteractive;
            player = Managers.GetManager<PlayersManager>().GetActivePlayerController();
            alertNoTeleporter.SetActive(false);

            ShowTeleportersList();

        }

        private void ShowTeleportersList()
        {
            teleporters = WorldObjectsHandler.GetAllWorldObjectsOfGroup(
                GroupsHandler.GetGroupViaId(teleporterGroup.id)
            );

            uiClickList.ClearList();
            // A count of one means only the teleporter in use exists, so the alert replaces the
            // list.
            if (teleporters.Count == 1)
            {
                alertNoTeleporter.SetActive(true);
                return;
            }

            foreach (var item in teleporters)
            {
                // The first teleporter within 2.5 units of the player is taken as the one in use
                // and removed from the choices. The break right after Remove keeps the foreach
                // from continuing over the changed list.
                if (Vector3.Distance(player.transform.position, item.GetPosition()) < 2.5f)
                {
                    teleporters.Remove(item);
                    break;
                }
            }

            List<string> teleporterLabels = new List<string>();

            // Labels are added in the same order as teleporters, so the clicked index maps
            // straight back into that list.
            foreach (var item in teleporters)
            {
                // A null, empty or '...' text counts as unnamed and falls back to the rounded
                // position.
                if (item.GetText() != null && item.GetText() != "" && item.GetText() != "...")
                {
                    teleporterLabels.Add(item.GetText());
                }
                else
                {
                    teleporterLabels.Add(GetLabelViaPosition(item.GetPosition()));
                }

            }

            uiClickList.SetValues(teleporterLabels, OnClickList);
        }

        private void OnClickList(int _indexOfElement)
        {

            player.gameObject.transform.RotateAround(transform.position, transform.up, 180);
            teleporterToGo = teleporters[_indexOfElement];
            actionnableInteractive.OnActionInteractive();
            // The delay lets the source interaction play before the move. TeleportPlayer reads
            // teleporterToGo, which is set just above.
            Invoke("TeleportPlayer", 1.25f);
            Managers.GetManager<WindowsHandler>().CloseAllWindows();

        }

        private void TeleportPlayer()
        {
            player.SetPlayerPlacement(teleporterToGo.GetPosition(), teleporterToGo.GetRotation());
            // The destination plays its own interaction too, if it has one.
            var targetInteractive = teleporterToGo.GetGameObject().GetComponentInChildren<ActionnableInteractive>();
            if (targetInteractive != null)
            {
                targetInteractive.OnActionInteractive();
            }
        }

        private string GetLabelViaPosition(Vector3 _position)
        {
            // Each axis is rounded to a whole number, so (12.6, 3.2, -7.4) gives '13 : 3 : -7'.
            return Mathf.Round(_position.x).ToString() + " : " + Mathf.Round(_position.y).ToString() + " : " + Mathf.Round(_position.z).ToString();
        }

        public override void OnClose()
        {
            base.OnClose();
        }


    }
}
