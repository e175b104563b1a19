/*
 * Shows a world-space icon at the centre of this object's collider while it is hovered. The icon
 * is hidden on hover-out or destroy.
 */
using UnityEngine;


namespace SpaceCraft
{
    public class ActionTooltip : Actionnable
    {
        public Sprite icon;
        /// <summary>
        /// Both fields are static, so all tooltips share one cached player and one icon displayer,
        /// filled by the first Start.
        /// </summary>
        private static PlayerMainController playerSource;
        private static IconWorldDisplayer iconWorldDisplayer;

        public override void Start()
        {
            playerSource = playerSource != null ? playerSource : Managers.GetManager<PlayersManager>().GetActivePlayerController();
            iconWorldDisplayer = iconWorldDisplayer != null ? iconWorldDisplayer : Managers.GetManager<DisplayersHandler>().GetIconWorldDislpayer();
        }

        public override void OnHover()
        {
            // Needs a Collider on this same object; ShowIcon also receives the player's object
            // along with the position and sprite.
            iconWorldDisplayer.ShowIcon(gameObject.GetComponent<Collider>().bounds.center, playerSource.gameObject, icon);
            base.OnHover();
        }

        public override void OnHoverOut()
        {
            iconWorldDisplayer.Hide();
            base.OnHoverOut();
        }
        private void OnDestroy()
        {
            if (iconWorldDisplayer != null) iconWorldDisplayer.Hide();
        }

    }
}
