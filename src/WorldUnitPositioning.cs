/*
 * Moves its object between startPosition and endPosition as the world unit of startTerraformStage
 * rises from that stage's start value to endTerraformStage's start value. Start snaps the object
 * to startPosition, registers it with WorldUnitPositioningHandler, which calls
 * UpdateEvolutionPositioning periodically, and runs one update at once. If hideBefore is set, the
 * object is deactivated below that stage's value and reactivated at or above it. OnDestroy
 * unregisters it.
 */
using UnityEngine;
namespace SpaceCraft
{
    public class WorldUnitPositioning : MonoBehaviour
    {
        public TerraformStage startTerraformStage;
        public TerraformStage endTerraformStage;
        public Vector3 startPosition;
        public Vector3 endPosition;
        [Tooltip("Similar to WorldUnitPositioningHandler, but use this if you want to check regularly. Ex : Ocean")]
        public TerraformStage hideBefore;
        /// <summary>
        /// Static and shared by all instances; it is fetched only when the handler exists.
        /// </summary>
        private static WorldUnitsHandler worldUnitsHandler;
        private bool hasMadeFirstInit;
        void Start()
        {
            GoToStartPosition();
            var worldUnitPositioningHandler = Managers.GetManager<WorldUnitPositioningHandler>();
            if (worldUnitPositioningHandler == null)
            {
                // Without the handler, the object stays at startPosition and is never registered
                // for updates.
                return;
            }
            worldUnitPositioningHandler.AddToPositionings(this);
            worldUnitsHandler = Managers.GetManager<WorldUnitsHandler>();
            UpdateEvolutionPositioning();
        }
        /// <summary>
        /// The handler calls this method directly, so it still runs while the GameObject is
        /// inactive; that is how the hideBefore branch can reactivate it.
        /// </summary>
        public void UpdateEvolutionPositioning()
        {
            if (worldUnitsHandler == null)
            {
                return;
            }
            WorldUnit unit = worldUnitsHandler.GetUnit(startTerraformStage.GetWorldUnitType());
            if (unit == null)
            {
                return;
            }
            float actualValue = unit.GetValue();
            // InverseLerp clamps the result. With stage starts 100 and 300 and a value of 200,
            // rangeLerp is 0.5 and the object sits midway.
            float rangeLerp = Mathf.InverseLerp(startTerraformStage.GetStageStartValue(),
                                endTerraformStage.GetStageStartValue(),
                                actualValue);
            if (hideBefore != null)
            {
                if (actualValue < hideBefore.GetStageStartValue())
                {
                    gameObject.SetActive(false);
                    return;
                }
                else
                {
                    gameObject.SetActive(true);
                }
            }
            // After the first placement, the object moves only while strictly inside the range, so
            // once the value passes either end it stays at the last position set.
            if (!hasMadeFirstInit || (rangeLerp > 0 && rangeLerp < 1))
            {
                transform.position = Vector3.Lerp(
                    startPosition, 
                    endPosition,
                    rangeLerp
                );
                hasMadeFirstInit = true;
            }
        }
        public void GoToStartPosition()
        {
            transform.position = startPosition;
        }
        private void GoToEndPosition()
        {
            transform.position = endPosition;
        }
        private void CopyTransformToStartPosition()
        {
            startPosition = transform.position;
        }
        private void CopyTransformToEndPosition()
        {
            endPosition = transform.position;
        }
        public TerraformStage GetStartTerraStage()
        {
            return startTerraformStage;
        }
        public TerraformStage GetEndTerraStage()
        {
            return endTerraformStage;
        }
        void OnDestroy()
        {
            var worldUnitPositioningHandler = Managers.GetManager<WorldUnitPositioningHandler>();
            if (worldUnitPositioningHandler == null)
            {
                return;
            }
            worldUnitPositioningHandler.RemoveFromPositionings(this);
        }
    }
}
