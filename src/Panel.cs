/*
 * Builds one wall or floor panel by instantiating the prefab that PanelsResources maps to its
 * subtype, and rebuilds it when the subtype changes. SetPanel runs from Awake and ChangePanel. It
 * replaces all children, resets the layer and adds a deconstruct action only for four subtypes.
 * Raycasts find an adjoining panel of the same type, so two neighbouring walls can switch to
 * corridor pieces together or a neighbour can be reset to a plain piece. Each change is followed
 * by RefreshPanelsId on the owning WorldObjectAssociated.
 */
namespace SpaceCraft 
{
    using System.Collections.Generic;
    using UnityEngine;

    public class Panel : MonoBehaviour
    {
        public DataConfig.BuildPanelType panelType;
        public DataConfig.BuildPanelSubType subPanelType;
        public bool isCeiling;  // Is it the ceiling of a wall panel type or the upper floor of a floor panel type ?
        
        /// <summary>
        /// Cached parent WorldObjectAssociated; SetPanel reassigns it, and GetWorldObjectAssociated
        /// refills it when null.
        /// </summary>
        private WorldObjectAssociated worldObjectAssociated;
        private PanelsResources panelsResources;
        private List<DataConfig.BuildPanelSubType> deconstructiblePanelsType;

        private void Awake()
        {
            // Subtypes that get ActionPanelDeconstruct and the deconstruction layer; every other
            // subtype gets the panel layer.
            this.deconstructiblePanelsType = new List<DataConfig.BuildPanelSubType>()
            {
                DataConfig.BuildPanelSubType.WallGlass,
                DataConfig.BuildPanelSubType.WallDoor,
                DataConfig.BuildPanelSubType.FloorGlass,
                DataConfig.BuildPanelSubType.WallInside
            };
            // Runs in Awake, so the serialized subPanelType is built before any Start.
            this.SetPanel();
        }

        private void SetPanel()
        {
            if (this.panelsResources == null)
            {
                this.panelsResources = Managers.GetManager<PanelsResources>();
            }
            GameObject panelGameObject = this.panelsResources.GetPanelGameObject(this.subPanelType);
            // Existing children are destroyed first, so after a subtype change only the new prefab
            // remains.
            GameObjects.DestroyAllChildren(this.gameObject, false);
            GameObject myGameObject = Instantiate(panelGameObject);
            myGameObject.transform.SetParent(this.gameObject.transform);
            myGameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
            myGameObject.transform.localRotation = Quaternion.identity;
            this.worldObjectAssociated = GetComponentInParent<WorldObjectAssociated>();
            
            // Any deconstruct action is removed before the subtype is checked again, so switching
            // to a subtype outside the list drops it.
            Destroy(this.gameObject.GetComponent<ActionPanelDeconstruct>());
            this.gameObject.layer = LayerMask.NameToLayer(GameConfig.layerPanelName);
            if (this.deconstructiblePanelsType.Contains(this.subPanelType))
            {
                this.gameObject.AddComponent<ActionPanelDeconstruct>();
                this.gameObject.layer = LayerMask.NameToLayer(GameConfig.layerDeconstructionName);
            }

        }

        public void ChangePanel(DataConfig.BuildPanelSubType _subPanelType)
        {
            // Asking for the current subtype is a no-op and avoids rebuilding the children.
            if (this.subPanelType == _subPanelType)
            {
                return;
            }
            this.subPanelType = _subPanelType;
            this.SetPanel();
        }

        public DataConfig.BuildPanelType GetPanelType()
        {
            return this.panelType;
        }

        public DataConfig.BuildPanelSubType GetSubPanelType()
        {
            return this.subPanelType;
        }

        public GroupConstructible GetPanelGroupConstructible()
        {
            return this.panelsResources.GetPanelGroupConstructible(this.subPanelType);
        }

        // BUBBLES

        public WorldObjectAssociated GetWorldObjectAssociated()
        {
            if (this.worldObjectAssociated == null)
            {
                this.worldObjectAssociated = GetComponentInParent<WorldObjectAssociated>();
            }
            return this.worldObjectAssociated;
        }

        public Panel GetContingousPanels(float distanceToDetect = 2f)
        {
            // Walls probe along their negative right axis and floors along their negative up axis,
            // starting from the center of the children's bounds.
            Vector3 directionToCheck = this.panelType == DataConfig.BuildPanelType.Wall ? this.transform.right * -1f : this.transform.up * -1f;
            Ray ray = new Ray(BoundsHelper.GetBoundsOfChildren(this.gameObject).center, directionToCheck);
            if (this.panelType == DataConfig.BuildPanelType.Floor)
            {
                // Subtracting a negative y moves the floor's origin up by 5. For example, a floor
                // centered at y 10 casts from y 15, and with the default 2-unit reach it scans to
                // y 13 when up is world up.
                ray = new Ray(BoundsHelper.GetBoundsOfChildren(this.gameObject).center - new Vector3(0f, -5f, 0f), directionToCheck);
            }
            // RaycastAll does not sort its hits, so with several candidates the first matching
            // entry is returned, not necessarily the nearest.
            List<RaycastHit> listRaycast = new List<RaycastHit>(Physics.RaycastAll(ray, distanceToDetect));
            foreach (RaycastHit hit in listRaycast)
            {
                Panel panel = hit.collider.gameObject.GetComponent<Panel>();
                if (panel != null && panel != this && panel.GetPanelType() == this.GetPanelType())
                {
                    return panel;
                }
            }
            return null;
        }

        public void ChangePanelAndContigousPanel()
        {
            Panel contigousPanel = this.GetContingousPanels(2f);
            if (contigousPanel != null)
            {
                // Only walls are converted; a floor with a neighbour returns unchanged.
                if (this.panelType != DataConfig.BuildPanelType.Wall)
                {
                    return;
                }
                this.ChangePanel(DataConfig.BuildPanelSubType.WallCorridor);
                // Uses the cached field directly; it is set by SetPanel, which Awake always runs.
                this.worldObjectAssociated.RefreshPanelsId();
                contigousPanel.ChangePanel(DataConfig.BuildPanelSubType.WallCorridor);
                contigousPanel.GetWorldObjectAssociated().RefreshPanelsId();
            }
        }

        /// <summary>
        /// Reverts only the neighbour, to the plain piece of its own type, and leaves this panel as
        /// it is.
        /// </summary>
        public void ResetContigousPanel()
        {
            Panel contigousPanel = this.GetContingousPanels(2f);
            if (contigousPanel != null)
            {
                if (contigousPanel.GetPanelType() == DataConfig.BuildPanelType.Wall)
                {
                    contigousPanel.ChangePanel(DataConfig.BuildPanelSubType.WallPlain);
                }
                else if (contigousPanel.GetPanelType() == DataConfig.BuildPanelType.Floor)
                {
                    contigousPanel.ChangePanel(DataConfig.BuildPanelSubType.FloorPlain);
                }

                contigousPanel.GetWorldObjectAssociated().RefreshPanelsId();
            }
        }

        public bool GetIsCeiling()
        {
            return this.isCeiling;
        }
    }
}
