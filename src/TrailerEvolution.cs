/*
 * Plays a time-lapse of the world developing. StartABuild resets world units, hides every
 * constructed world object, recolours terrain layers, sets up water volumes, switches the player
 * to fly mode with visuals off, plants small hidden trees around the terrain at screen centre, and
 * starts two coroutines. One coroutine re-enables the hidden constructions one at a time every
 * buildEvery seconds. The other multiplies a terraformation value on each tick and compares it
 * with stage thresholds to spread moss colour, grow trees and start or stop rain. Update spins the
 * other planets and can orbit the camera around the planting point. ToggleBuild switches between
 * starting and stopping.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using HSVPicker;
namespace SpaceCraft
{
    public class TrailerEvolution : MonoBehaviour
    {
        public bool cameraCentered;
        public bool onlyWhatsOnScreen;
        public float cameraRotationSpeed;
        public float cameraDirectionModifier;
        public float cameraZoomValue;
        public float buildEvery;
        public float terraformationSpeed;
        public float increaseTiFactor;
        public int increaseMoss;
        public TerraformStage startMoss;
        public Color mossColor;
        public List<GameObject> objectsToPlantAround;
        public TerraformStage startTreesStage;
        public float increasePlantsFactor;
        public int treeSpawnCount;
        public float treesMaxSize, treesRadius, planetRotationSpeed;
        public TerraformStage rainStageStart, rainStageEnd, waterStartPositioning, waterEndPositioning;

        private WorldUnitsHandler worldUnitsHandler;
        /// <summary>
        /// Filled by SetWorldObjects and walked by GetNextObject through indexOfContruction.
        /// </summary>
        private List<WorldObject> toConstruct = new List<WorldObject>();
        private int indexOfContruction;
        private bool isEvolutioning;
        private float currentPlantsGrowValue;
        private PlayerPerformances playerPerformances;
        private TerrainVisualsHandler terrainVisualsHandler;
        private List<WorldUnitPositioning> allWaterPositioning = new List<WorldUnitPositioning>();
        private GameObject treesContainer;
        private Vector3 hitPosition;
        private Camera mainCamera;
        private List<EnvironmentOtherPlanet> planets;
        private PlayerParticles playerParticles;
        /// <summary>
        /// Starts at 1 and is multiplied by increaseTiFactor on each evolution tick; the stage
        /// thresholds are compared with it.
        /// </summary>
        private float currentTiFactor = 1;
        void Start()
        {
            worldUnitsHandler = Managers.GetManager<WorldUnitsHandler>();
            playerPerformances = Managers.GetManager<PlayersManager>().GetActivePlayerController().GetPlayerPerformances();
            terrainVisualsHandler = Managers.GetManager<TerrainVisualsHandler>();
            treesContainer = new GameObject("Trees");
            mainCamera = Camera.main;
            playerParticles = FindObjectOfType<PlayerParticles>();
        }
        public void StartABuild()
        {
            isEvolutioning = true;

            // Runs before allWaterPositioning is rebuilt below, so it returns the previous run's
            // water volumes to their start positions; on the first run that list is empty.
            ResetAllValues();
            planets = new List<EnvironmentOtherPlanet>(FindObjectsOfType<EnvironmentOtherPlanet>());
            // Must come before HideAllConstructions, which hides exactly the objects collected
            // here.
            SetWorldObjects();
            indexOfContruction = 0;
            HideAllConstructions();
            // Stopping first keeps a restart from leaving duplicate build or evolution loops
            // running.
            StopAllCoroutines();
            StartCoroutine(BuildObjectsCoroutine(buildEvery));
            StartCoroutine(EvolutionCoroutine(terraformationSpeed));

            //TERRAFORM
            currentTiFactor = 1;


            allWaterPositioning = new List<WorldUnitPositioning>();

            foreach (var waterVolume in FindObjectsOfType<WaterVolume>())
            {
                WorldUnitPositioning worldUnitPositioning = waterVolume.GetComponent<WorldUnitPositioning>();
                allWaterPositioning.Add(worldUnitPositioning);
                // Each WaterVolume is expected to carry a WorldUnitPositioning component; its
                // stage range is replaced with the one set on this component.
                worldUnitPositioning.GoToStartPosition();
                worldUnitPositioning.startTerraformStage = waterStartPositioning;
                worldUnitPositioning.endTerraformStage = waterEndPositioning;
            }
            // Fly mode and the hidden UI, hand, camera visuals and alerts stay as they are after
            // StopBuild, which restores none of them.
            Managers.GetManager<PlayersManager>().GetActivePlayerController().GetPlayerMovable().SetFlyMode(true);
            Managers.GetManager<VisualsToggler>().SetUi(false);
            Managers.GetManager<VisualsToggler>().SetHand(false);
            Managers.GetManager<VisualsToggler>().SetCamera(false);
            FindObjectOfType<AlertUnlockables>().TotallyStopAlerts();
            foreach (TerrainLayerData terrainLayerData in terrainVisualsHandler.GetTerrainLayersData())
            {
                // Layers start unblended toward mossColor; EvolutionCoroutine raises the blend
                // once the startMoss stage is passed.
                terrainLayerData.SetColorBaseLerp(0);
                terrainLayerData.SetColorBase(mossColor);
                terrainLayerData.UpdateLayerColor();
            }

            PlantRandomTrees();
        }
        void StopBuild()
        {
            isEvolutioning = false;
            // Undoes the forward translations added by StickCameraToCenter; the camera's rotation
            // is left as it is.
            mainCamera.transform.localPosition = Vector3.zero;
            StopAllCoroutines();
        }
        public void ToggleBuild()
        {
            if (isEvolutioning)
            {
                StopBuild();
                return;
            }
            StartABuild();

        }
        void Update()
        {
            if (!isEvolutioning) return;
            // A zero hitPosition means PlantRandomTrees found no terrain at screen centre, so the
            // camera does not orbit.
            if (hitPosition != Vector3.zero && cameraCentered)
            {
                StickCameraToCenter();
            }
            foreach (EnvironmentOtherPlanet planet in planets)
            {

                // Each planet turns by the same amount on all three axes, planetRotationSpeed
                // degrees per second.
                planet.gameObject.transform.Rotate(planetRotationSpeed * Time.deltaTime, planetRotationSpeed * Time.deltaTime, planetRotationSpeed * Time.deltaTime);

            }
        }
        void StickCameraToCenter()
        {
            // After LookAt, the camera orbits hitPosition around the world up axis, and a negative
            // cameraDirectionModifier reverses the direction. The local forward translation then
            // moves it toward the point at cameraZoomValue units per second.
            mainCamera.transform.LookAt(hitPosition);
            mainCamera.transform.RotateAround(hitPosition, Vector3.up * cameraDirectionModifier, cameraRotationSpeed * Time.deltaTime);
            mainCamera.transform.Translate(Vector3.forward * cameraZoomValue * Time.deltaTime);
        }
        void SetWorldObjects()
        {
            // The references are copied into this component's own list, so clearing toConstruct
            // leaves the source list untouched.
            List<WorldObject> all = WorldObjectsHandler.GetConstructedWorldObjects();
            toConstruct.Clear();
            foreach (WorldObject worldObject in all)
            {
                toConstruct.Add(worldObject);
            }
        }

        void ResetAllValues()
        {
            JsonableWorldState originalJsonableWorldState = new JsonableWorldState();
            worldUnitsHandler.CreateAndSetUnits(originalJsonableWorldState);
            // Energy is set to a very large total, while every other unit keeps the values of the
            // fresh state.
            worldUnitsHandler.GetUnit(DataConfig.WorldUnitType.Energy).SetCurrentTotalValue(1E31f);

            foreach (WorldUnit worldUnit in worldUnitsHandler.GetAllWorldUnits())
            {

                worldUnit.ResetValuesPerSec();
            }
            foreach (WorldUnitPositioning worldUnitPositioning in allWaterPositioning)
            {
                worldUnitPositioning.GoToStartPosition();
            }
        }
        void HideAllConstructions()
        {
            foreach (WorldObject worldObject in toConstruct)
            {
                if (worldObject.GetGameObject() == null) continue;
                worldObject.GetGameObject().SetActive(false);
            }
        }
        void PlantRandomTrees()
        {

            // Earlier trees are removed and the container stays hidden until EvolutionCoroutine
            // passes the startTreesStage threshold.
            GameObjects.DestroyAllChildren(treesContainer, false);
            treesContainer.SetActive(false);
            // Collects every collider along a 5000-unit ray from the screen centre with no layer
            // filter; only terrain hits are used below.
            List<RaycastHit> allInCamera = new List<RaycastHit>(Physics.RaycastAll(mainCamera.ViewportPointToRay(new Vector3(0.5f, 0.5f)), 5000));


            int layerMask = ~LayerMask.GetMask(GameConfig.commonIgnoredLayers);
            foreach (RaycastHit hit in allInCamera)
            {
                if (hit.collider.gameObject.GetComponent<Terrain>() != null)
                {
                    for (int i = 0; i < treeSpawnCount; i++)
                    {
                        // Picks a point within treesRadius of the hit on the x-z plane and casts
                        // down from 1000 units above it. With pos (5, −3), the ray starts at
                        // (hit.x+5, hit.y+1000, hit.z−3).
                        Vector2 pos = Random.insideUnitCircle * treesRadius;
                        Vector3 raycastPos = new Vector3(hit.point.x + pos.x, hit.point.y, hit.point.z + pos.y);
                        var origin = new Vector3(raycastPos.x, raycastPos.y + 1000.0f, raycastPos.z);
                        var direction = Vector3.up * -1.0f;
                        RaycastHit hitData;
                        if (Physics.Raycast(new Ray(origin, direction), out hitData, 5000f, layerMask))
                        {
                            GameObject newTree = Instantiate(objectsToPlantAround[Random.Range(0, objectsToPlantAround.Count)]);
                            newTree.transform.parent = treesContainer.transform;
                            newTree.transform.position = hitData.point;
            
                            float yOffset = -0.1f;
                            // Subtracting the negative offset raises each tree 0.1 units above the
                            // ground hit.
                            newTree.transform.position = new Vector3(newTree.transform.position.x, newTree.transform.position.y - yOffset, newTree.transform.position.z);
            

                            var angle = Random.value * 360;
                            Quaternion rotY = Quaternion.Euler(0f, 0f, angle);
                            // Euler(90,0,0) sends the model's up axis to local z, the random angle
                            // spins it about z, and LookRotation(up) turns z to world up. Each
                            // tree therefore stands upright with a random yaw, whatever the ground
                            // slope.
                            Quaternion rotObjectToGround = Quaternion.LookRotation(Vector3.up) * (rotY * Quaternion.Euler(90, 0, 0));
                            newTree.transform.rotation = rotObjectToGround;
            
                            // Trees start at scale 0.1 and grow in EvolutionCoroutine up to
                            // treesMaxSize.
                            float treeStartSize = 0.1f;
                            newTree.transform.localScale = new Vector3(treeStartSize, treeStartSize, treeStartSize);
                        }
                        // The last terrain hit becomes the camera orbit centre; it is set only
                        // when treeSpawnCount is above zero.
                        hitPosition = hit.point;
                    }
                }

            }
        }
        IEnumerator BuildObjectsCoroutine(float timeRepeat)
        {
            while (true)
            {
                // At most one object appears per tick. Once GetNextObject returns null, the loop
                // keeps waiting without showing anything.
                GameObject gameObjectToShow = GetNextObject();
                if (gameObjectToShow != null)
                {
                    gameObjectToShow.SetActive(true);
                }

                yield return new WaitForSeconds(timeRepeat);
            }
        }
        IEnumerator EvolutionCoroutine(float timeRepeat)
        {
            while (true)
            {
                //terraform
                worldUnitsHandler.GetUnit(DataConfig.WorldUnitType.Terraformation).SetCurrentTotalValue(currentTiFactor);
                // The value is applied before it is multiplied, so the ticks set 1, then
                // increaseTiFactor, then its square: with 1.1 that is 1, 1.1, 1.21. A factor of 1
                // or less never grows.
                currentTiFactor *= increaseTiFactor;
                foreach (WorldUnitPositioning worldUnitPositioning in allWaterPositioning)
                {
                    // Skips water volumes that have been destroyed since the list was built.
                    if (worldUnitPositioning != null)
                    {
                        worldUnitPositioning.UpdateEvolutionPositioning();
                    }

                }

                if (currentTiFactor > startMoss.GetStageStartValue())
                {
                    foreach (TerrainLayerData terrainLayerData in terrainVisualsHandler.GetTerrainLayersData())
                    {
                        // Once the moss threshold is passed, the blend rises by increaseMoss on
                        // every tick, with no cap applied here.
                        terrainLayerData.SetColorBaseLerp(terrainLayerData.GetColorBaseLerp() + increaseMoss);
                        terrainLayerData.UpdateLayerColor();
                    }
                }
                if (currentTiFactor > startTreesStage.GetStageStartValue())
                {
                    treesContainer.SetActive(true);
                    foreach (Transform tree in treesContainer.GetComponentsInChildren<Transform>())
                    {
                        // GetComponentsInChildren also returns the container and deeper
                        // descendants, so only direct children, the planted trees, are scaled.
                        if (tree.parent != treesContainer.transform) continue;
                        // A tree grows until its scale passes treesMaxSize, so it can overshoot by
                        // one step: from 0.1 with a factor of 0.2 and a maximum of 1, it stops at
                        // 1.1.
                        if (tree.localScale.x > treesMaxSize) continue;
                        tree.localScale = new Vector3(tree.localScale.x + increasePlantsFactor, tree.localScale.y + increasePlantsFactor, tree.localScale.z + increasePlantsFactor);
                        foreach (VegetationTree vegetationTree in tree.gameObject.GetComponentsInChildren<VegetationTree>())
                        {
                            vegetationTree.UpdateConditions();
                        }
                    }
                }
                // The end threshold is checked first, so past rainStageEnd rain emission is 0;
                // between the start and end stages it runs at emission 200 and simulation speed
                // 150.
                if (currentTiFactor > rainStageEnd.GetStageStartValue())
                {
                    var main = playerParticles.rainParticles.main;
                    playerParticles.SetRainParticlesEmission(0);
                }
                else if (currentTiFactor > rainStageStart.GetStageStartValue())
                {
                    var main = playerParticles.rainParticles.main;
                    main.simulationSpeed = 150;
                    playerParticles.SetRainParticlesEmission(200);
                }
                yield return new WaitForSeconds(timeRepeat);
            }
        }
        GameObject GetNextObject()
        {
            int MAX_SKIP = 1000;
            for (int i = 0; i < MAX_SKIP; i++)
            {
                // The index advances before it is read, so a run starting from 0 first checks
                // index 1. A stopped search leaves the index in place, and the next call resumes
                // from there.
                indexOfContruction += 1;
                if (indexOfContruction >= toConstruct.Count)
                {
                    break;
                }


                GameObject gameObjectToConstruct = toConstruct[indexOfContruction].GetGameObject();
                if (gameObjectToConstruct == null) continue;
                Bounds bound = BoundsHelper.GetBoundsOfChildren(gameObjectToConstruct);
                // Unless onlyWhatsOnScreen is set, the first entry with a GameObject is returned;
                // otherwise off-screen entries are skipped, up to 1000 per call.
                if (!onlyWhatsOnScreen)
                {
                    return gameObjectToConstruct;
                }

                if (playerPerformances.IsSeenByCamera(bound))
                {
                    return gameObjectToConstruct;
                }

            }
            return null;
        }

    }
}
