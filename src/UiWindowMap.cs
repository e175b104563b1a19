using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SpaceCraft
{
    /// <summary>
    /// Orthographic map whose greatest zoom step comes from the highest rocket tier built; it hides
    /// terrain and fog while open.
    /// </summary>
    public class UiWindowMap : UiWindow
    {
        public Camera cameraMap;
        public GroupData groupRocketMapT1;
        public GroupData groupRocketMapT2;
        public GroupData groupRocketMapT3;
        public GroupData groupRocketMapT4;
        public GroupData groupRocketInformations1;
        public GroupData groupRocketDrones;
        public GameObject indicator;
        public GameObject rocket2Icon;
        public GameObject rocket3Icon;
        public GameObject rocket4Icon;
        public GameObject cameraView;
        public GameObject noCameraView;
        public GameObject moveArrowsObject;

        private float minZoom = 300;
        private float maxZoom = 2000;
        private int steps = 8;
        private List<float> zoomSteps = new List<float>();
        private List<float> indicatorSteps = new List<float>();

        public float minIndicatorY;
        public float maxIndicatorY;

        private bool originalFogState;

        private int currentStep;
        private int maxStep;

        public override DataConfig.UiType GetUiIdentifier()
        {
            uiIdentifier = DataConfig.UiType.Map;
            return uiIdentifier;
        }

        /// <summary>
        /// Builds steps+1 evenly spaced values. With 300 to 2000 over 8 steps the zoom size grows
        /// by 212.5 per step: 300, 512.5 and so on up to 2000. The indicator Y moves in the same
        /// way from minIndicatorY to maxIndicatorY.
        /// </summary>
        private void Init()
        {
            if (zoomSteps.Count > 0)
            {
                return; // Do once
            }

            // Detect everything from variables
            float zoomDifference = (maxZoom - minZoom) / steps;
            float indicatorDifference = (minIndicatorY - maxIndicatorY) / steps;
            for (int i = 0; i <= steps; i++) // including min and max
            {
                zoomSteps.Add(minZoom + (zoomDifference * i));
                indicatorSteps.Add(minIndicatorY - (indicatorDifference * i));
            }
        }

        public override void OnOpen()
        {
            GameObject parent = Managers.GetManager<MapDisplayerHandler>().gameObject;
            parent.SetActive(true);

            // As it is not refreshed on real time, we force the value to detect the original state on open
            originalFogState = RenderSettings.fog;

            Init();

            // We don't want terrain rendering, it can linger on some display while in the map.
            Managers.GetManager<TerrainPerformanceHandler>().SetFrustrumState(false);

            SetCameraDisplay();

            base.OnOpen();
        }

        public override void OnClose()
        {
            GameObject parent = Managers.GetManager<MapDisplayerHandler>().gameObject;
            parent.SetActive(false);

            Managers.GetManager<TerrainPerformanceHandler>().SetFrustrumState(true);

            // Show map drones on map only when is map opened
            Managers.GetManager<LogisticManager>().SetDronesMapVisibility(false);

            ShowCameraMap(false);

            base.OnClose();
        }

        // Show camera only when is currently built, and move the camera to the higher level depending on the lvl max of the constructions
        private void SetCameraDisplay()
        {
            ShowCameraMap(true); // Open but wait choice for it to be visible to it does not overlpa window

            // Default view
            bool cameraVisible = SetCameraDependingOfRocket();
            cameraView.SetActive(cameraVisible);
            noCameraView.SetActive(!cameraVisible);

            // Tell if map is visible or not
            ShowUiDepenfingOfRocket();
        }

        private bool SetCameraDependingOfRocket()
        {
            // Get current rocket ... 3 possible maxes... or init
            List<WorldObject> objects = WorldObjectsHandler.GetAllWorldObjects();
            bool show = false;

            // Icons start dimmed at alpha 0.2 and light up only for tiers that are built.
            rocket2Icon.GetComponent<Image>().color = new Color(1, 1, 1, 0.2f); ;
            rocket3Icon.GetComponent<Image>().color = new Color(1, 1, 1, 0.2f);
            rocket4Icon.GetComponent<Image>().color = new Color(1, 1, 1, 0.2f);
            moveArrowsObject.SetActive(false);

            foreach(WorldObject worldObject in objects)
            {
                // < or <= won't change nothing, those are not directly increments to avoid set a light if I miss a better max
                if (worldObject.GetGroup() == GroupsHandler.GetGroupViaId(groupRocketMapT1.id))
                {
                    show = true;
                    // maxStep only ever grows, so the highest tier found wins in any order. T1
                    // allows up to step 1, T2 up to 3, T3 up to 5, and T4 or the editor up to 8.
                    maxStep = maxStep < 1 ? 1 : maxStep;
                }
                else if (worldObject.GetGroup() == GroupsHandler.GetGroupViaId(groupRocketMapT2.id))
                {
                    show = true;
                    maxStep = maxStep < 3 ? 3 : maxStep;
                    rocket2Icon.GetComponent<Image>().color = new Color(1, 1, 1, 1);

                }
                else if (worldObject.GetGroup() == GroupsHandler.GetGroupViaId(groupRocketMapT3.id))
                {
                    show = true;
                    maxStep = maxStep < 5 ? 5 : maxStep;
                    rocket2Icon.GetComponent<Image>().color = new Color(1, 1, 1, 1);
                    rocket3Icon.GetComponent<Image>().color = new Color(1, 1, 1, 1);
                }
                else if (worldObject.GetGroup() == GroupsHandler.GetGroupViaId(groupRocketMapT4.id) || Application.isEditor)
                {
                    show = true;
                    maxStep = maxStep < steps ? steps : maxStep;
                    moveArrowsObject.SetActive(true); // Left / Right / Up / Down better navigation
                    rocket2Icon.GetComponent<Image>().color = new Color(1, 1, 1, 1);
                    rocket3Icon.GetComponent<Image>().color = new Color(1, 1, 1, 1);
                    rocket4Icon.GetComponent<Image>().color = new Color(1, 1, 1, 1);
                }
            }

            // Load current scale
            SetView(true);

            return show;
        }

        private void ShowUiDepenfingOfRocket()
        {
            // Get current rocket ... 3 possible maxes... or init
            List<WorldObject> objects = WorldObjectsHandler.GetAllWorldObjects();
            bool show = false;
            foreach (WorldObject worldObject in objects)
            {
                if (worldObject.GetGroup() == GroupsHandler.GetGroupViaId(groupRocketInformations1.id))
                {
                    show = true;
                    break; // ONLY T1 enables the UI, the rest is in standards with circles
                }
            }
            Managers.GetManager<MapDisplayerHandler>().SetVisibility(show || Application.isEditor);
            foreach (WorldObject worldObject in objects)
            {
                if (worldObject.GetGroup() == GroupsHandler.GetGroupViaId(groupRocketDrones.id))
                {
                    Managers.GetManager<LogisticManager>().SetDronesMapVisibility(true);
                    return;
                }
            }
        }

        public void OnChangeZoom(bool _zoomIn)
        {
            // The step is clamped to 0 through steps and then to maxStep, so zoom never goes past
            // what the built rockets allow.
            currentStep += _zoomIn ? 1 : -1;

            if(currentStep < 0)
            {
                currentStep = 0;
            }

            if(currentStep >= steps)
            {
                currentStep = steps;
            }

            if (currentStep >= maxStep)
            {
                currentStep = maxStep;
            }

            SetView(false);
        }

        public void OnChangeLeftRight(bool _isRight)
        {
            Vector3 position = cameraMap.transform.position;
            int increment = 100; // Big amount to see some difference, mandatory for worlds that are huge
            // Right moves the camera toward negative z and left toward positive z, matching how
            // this map view is oriented.
            cameraMap.transform.position = new Vector3(position.x, cameraMap.transform.position.y, _isRight ? position.z - increment : position.z + increment);
        }

        public void OnChangeUpDown(bool _isUp)
        {
            Vector3 position = cameraMap.transform.position;
            int increment = 100; // Big amount to see some difference, mandatory for worlds that are huge
            cameraMap.transform.position = new Vector3(_isUp ? position.x + increment : position.x - increment, cameraMap.transform.position.y, position.z);
        }

        // Overload centering on map for current player
        private void SetView(bool _centerOnPlayer)
        {
            Vector3 playerPos = Managers.GetManager<PlayersManager>().GetActivePlayerController().gameObject.transform.position;

            if (_centerOnPlayer)
            {
                cameraMap.transform.position = new Vector3(playerPos.x, cameraMap.transform.position.y, playerPos.z);
            }

            // Bad check but at least ratio with length works properly
            cameraMap.orthographicSize = zoomSteps[currentStep];

            // Keep X but change Y for indicator custom height (anchored)
            RectTransform rt = indicator.GetComponent<RectTransform>();
            rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, indicatorSteps[currentStep]);
        }

        private void ShowCameraMap(bool _show)
        {
            cameraMap.gameObject.SetActive(_show);
            cameraMap.enabled = _show; // For transition, because we need transition and visibility different from the rest

            // For toggle fog this frame. Don't use originalFogState directly otherwise we could get opening - onclosing - reopnening without exiting
            RenderSettings.fog = !_show && originalFogState; // On specific reversed case, tell it has to come back false on open
        }

        private void OnDestroy()
        {
            // We don't know why but set it back as soon as destroyed
            RenderSettings.fog = originalFogState;
        }
    }
}
