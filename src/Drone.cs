/*
 * Moves a logistics drone through one task at a time. Each UpdateState call reads the task's state
 * and does one step: fly to the supply point or the spawned object, load, fly to the demand
 * inventory, unload, or end the task. Ending a task returns or destroys any carried item, marks
 * the task Done and at once asks the shared LogisticManager for another unattributed task. With no
 * task the drone flies to a station whose inventory is not full, then stores its own world object
 * there and destroys itself. Start registers the drone with the manager's fleet, and OnDestroy
 * removes it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using System;

namespace SpaceCraft
{
    [RequireComponent(typeof(WorldObjectAssociated))]
    public class Drone : MonoBehaviour
    {
        /// <summary>
        /// Shared by all drones and fetched only by the first drone whose Start finds it null.
        /// </summary>
        private static LogisticManager logisticManager;
        
        private LogisticTask logisticTask;
        private Inventory droneInventory;
        private MachineDroneStation associatedDroneStation;
        /// <summary>
        /// Set when the drone comes within distanceMinToTarget of its station, so the next
        /// GoToStation call docks it. SetLogisticTask clears it.
        /// </summary>
        private bool isAtStation;
        private WorldObject droneWorldObject;
        /// <summary>
        /// This arrival radius is tested against the unraised target, while MoveToTarget steers
        /// toward a point two units higher. A drone hovering right above the target is still 2
        /// units away.
        /// </summary>
        public float distanceMinToTarget;
        public float forwardSpeed;
        public float rotationSpeed;
        [Tooltip("Forward speed will be added between 0 and this")]
        public float forwardSpeedIntervalModifier;
        public GameObject marker;


        void Start()
        {
            if (logisticManager == null)
            {
                logisticManager = Managers.GetManager<LogisticManager>();
            }

            droneWorldObject = GetComponent<WorldObjectAssociated>().GetWorldObject();

            // Without a world object the drone gets no inventory, does not join the fleet, and its
            // marker is left as it is.
            if (droneWorldObject == null) { return; }

            droneInventory = InventoriesHandler.GetInventoryById(droneWorldObject.GetLinkedInventoryId());
            logisticManager.AddDroneToFleet(this);

            // Done once per drone. For example, speed 10 with a modifier of 3 gives a value from
            // 10 to 13 inclusive.
            forwardSpeed += UnityEngine.Random.Range(0.0f, forwardSpeedIntervalModifier);

            marker.SetActive(false);
        }

        // Accessors
        public Inventory GetDroneInventory() { return droneInventory; }
        public LogisticTask GetLogisticTask() { return logisticTask; }
        /// <summary>
        /// Only a NotAttributed task is moved to ToSupply, so a task handed over in a later state resumes
        /// where it was. Clearing isAtStation makes a later docking reach the station again first.
        /// </summary>
        public void SetLogisticTask(LogisticTask _droneTask)
        {
            logisticTask = _droneTask;

            if(logisticTask != null) {

                LogisticData.TaskState _newState = logisticTask.GetTaskState();
                
                if (_newState == LogisticData.TaskState.NotAttributed) {
                    logisticTask.SetTaskState(LogisticData.TaskState.ToSupply);
                }
            }

            isAtStation = false;
        }


        /// <summary>
        /// Advances the task's state machine by at most one state per call. Movement is scaled by
        /// Time.deltaTime, so the distance covered depends on how often this runs. A station is
        /// chosen here only while none is set.
        /// </summary>
        public void UpdateState(List<MachineDroneStation> _allDroneStations)
        {
            // Choose closest station available
            if (associatedDroneStation == null)
            {
                SetClosestAvailableDroneStation(_allDroneStations);        
            }

            // if got Logistic Task
            if (logisticTask != null)
            {
                LogisticData.TaskState _state = logisticTask.GetTaskState();
                Vector3 _targetPosition = Vector3.zero;

                // Move to Supply place or spawn
                if (_state == LogisticData.TaskState.ToSupply) {

                    // A spawned object is collected from its own scene object. If that object is
                    // gone, the task ends.
                    if (logisticTask.GetIsSpawnedObject()) {
                        if (logisticTask.GetWorldObjectToMove().GetGameObject() != null) {
                            _targetPosition = logisticTask.GetWorldObjectToMove().GetGameObject().transform.position;
                            MoveToTarget(_targetPosition);
                            if (IsAtTarget(_targetPosition)) {
                                logisticTask.SetTaskState(LogisticData.TaskState.Loading);
                            }
                        }
                        else {
                            EndAssignement();
                        }
                    }
                    else if (droneInventory.GetInsideWorldObjects().Count == 0
                        && logisticTask.GetSupplyInventoryWorldObject() != null
                        && logisticTask.GetSupplyInventoryWorldObject().GetGameObject() != null) {
                        // Reached only when the drone carries nothing and the supply object is
                        // still in the scene. Otherwise the task ends, and EndAssignement deals
                        // with any item already carried.
                        _targetPosition = logisticTask.GetSupplyInventoryWorldObject().GetGameObject().transform.position;
                        MoveToTarget(_targetPosition);
                        if (IsAtTarget(_targetPosition)) {
                            logisticTask.SetTaskState(LogisticData.TaskState.Loading);
                        }
                    }
                    else {
                        EndAssignement();
                    }

                }
                // Move to Demand place
                else if (_state == LogisticData.TaskState.ToDemand) {

                    if (logisticTask.GetDemandInventoryWorldObject() != null
                        && logisticTask.GetDemandInventoryWorldObject().GetGameObject() != null) {
                        _targetPosition = logisticTask.GetDemandInventoryWorldObject().GetGameObject().transform.position;
                        MoveToTarget(_targetPosition);
                        if (IsAtTarget(_targetPosition)) {
                            logisticTask.SetTaskState(LogisticData.TaskState.Unloading);
                        }
                    }
                    else {
                        EndAssignement();
                    }

                }
                // Load
                else if (_state == LogisticData.TaskState.Loading) {
                    DroneLoad();
                }
                // Unload
                else if (_state == LogisticData.TaskState.Unloading) {
                    DroneUnload();
                }
                // Task Done, end assignement
                else if (_state == LogisticData.TaskState.Done) {
                    EndAssignement();
                }

                // The position is written to the world object only while a task is active. The
                // return-to-station path does not save it.
                SaveDronePosition();
            }
            else
            {
                // Re-evaluated on every call without a task, so the drone can switch to a nearer
                // station or one that has freed up since.
                SetClosestAvailableDroneStation(_allDroneStations);       
                GoToStation();
            } 
        }

        /// <summary>
        /// Takes the task's object into the drone inventory in a single call. A spawned object has
        /// its scene object destroyed and its don't-save flag cleared. An inventory object is taken
        /// only if the supply inventory still holds it. In any other case the task ends.
        /// </summary>
        private void DroneLoad() {

            WorldObject _objectToMove = logisticTask.GetWorldObjectToMove();

            if (logisticTask.GetIsSpawnedObject()) {
                droneInventory.AddItem(_objectToMove);
                _objectToMove.SetDontSaveMe(false);
                Destroy(_objectToMove.GetGameObject());
                logisticTask.SetTaskState(LogisticData.TaskState.ToDemand);
                return;
            }
            else if(logisticTask.GetSupplyInventory() != null && logisticTask.GetSupplyInventory().ContainWorldObject(_objectToMove)) {
                logisticTask.GetSupplyInventory().RemoveItem(_objectToMove, false);
                droneInventory.AddItem(_objectToMove);
                logisticTask.SetTaskState(LogisticData.TaskState.ToDemand);
                return;
            }

            EndAssignement();
        }

        /// <summary>
        /// Makes one attempt and then always ends the task. The object leaves the drone only if the
        /// demand inventory accepts it. If it doesn't, EndAssignement sends it back to supply or
        /// destroys it.
        /// </summary>
        private void DroneUnload() {

            WorldObject _objectToMove = logisticTask.GetWorldObjectToMove();

            if (droneInventory.ContainWorldObject(_objectToMove) && logisticTask.GetDemandInventory() != null) {
                if(logisticTask.GetDemandInventory().AddItem(_objectToMove)) {
                    droneInventory.RemoveItem(_objectToMove, false);
                }
            }

            EndAssignement();

        }

        /// <summary>
        /// Only the first item in the drone inventory is handled. It returns to the supply
        /// inventory if the task was not a spawned object and supply accepts it; otherwise its
        /// world object is destroyed. A new task is then pulled straight away, so one call can
        /// finish one task and start the next.
        /// </summary>
        private void EndAssignement() {

            if (droneInventory.GetInsideWorldObjects().Count > 0) {

                WorldObject _objectToMove = droneInventory.GetInsideWorldObjects()[0];

                if (!logisticTask.GetIsSpawnedObject() &&
                    logisticTask.GetSupplyInventory() != null &&
                    logisticTask.GetSupplyInventory().AddItem(_objectToMove)) {
                    droneInventory.RemoveItem(_objectToMove, false);
                }
                else {
                    WorldObjectsHandler.DestroyWorldObject(_objectToMove, false);
                }
            }

            if (logisticTask != null) {
                logisticTask.SetTaskState(LogisticData.TaskState.Done);
                logisticTask = null;
            }

            // Search for a non attributed task, go to station if there is not one
            logisticTask = logisticManager.GetANonAttributedTask();    

            // Moves a fresh task out of NotAttributed into ToSupply and clears isAtStation.
            SetLogisticTask(logisticTask);

            if(logisticTask == null) { GoToStation(); }
        }

        // Movements

        private void GoToStation() {

            // With no station at all, the drone stays where it is.
            if(associatedDroneStation == null) return;

            // Docking happens one call after arrival, because isAtStation is only set after the
            // move step.
            if (isAtStation) {
                GoInStation();
            }
            else {
                Vector3 _stationPos = associatedDroneStation.gameObject.transform.position;
                MoveToTarget(_stationPos);
                isAtStation = IsAtTarget(_stationPos);
            }
        }

        /// <summary>
        /// If the station inventory is full, nothing happens. The drone stays in place and retries
        /// on every call until station selection picks another station.
        /// </summary>
        private void GoInStation() {
            if (associatedDroneStation.GetDroneStationInventory().AddItem(droneWorldObject)) {
                // Unity destroys the object at the end of the frame, so the lines below still run.
                Destroy(gameObject);
                if(associatedDroneStation != null) {
                    associatedDroneStation.OnDroneEnter();
                }
            }
        }

        private void SaveDronePosition() {
            if (droneWorldObject != null) {
                droneWorldObject.SetPositionAndRotation(gameObject.transform.position, gameObject.transform.rotation);
            }
        }

        /// <summary>
        /// The drone always advances along its own forward axis and only turns gradually toward the
        /// target, so it flies in an arc. The Slerp factor is rotationSpeed times deltaTime. For
        /// example, a speed of 2 at 60 fps covers about 3% of the remaining turn each frame.
        /// </summary>
        private void MoveToTarget(Vector3 _targetPosition) {

            _targetPosition += Vector3.up * 2;

            // Move
            transform.Translate(0.0f, 0.0f, Time.deltaTime * forwardSpeed);

            // Rotate
            transform.rotation = Quaternion.Slerp(transform.rotation,
                Quaternion.LookRotation(_targetPosition - transform.position),
                rotationSpeed * Time.deltaTime);
        }

        private bool IsAtTarget(Vector3 _targetPosition) {
            return (Vector3.Distance(transform.position, _targetPosition) < distanceMinToTarget);
        }

        // Destruction

        private void OnDestroy() {
            // Keeps the manager's fleet from holding destroyed drones.
            logisticManager.RemoveDroneFromFleet(this);
        }

        // Interactions display

        public void SetMapMarkerVisibility(bool _show) {
            marker.SetActive(_show);
        }

        /// <summary>
        /// Picks the nearest station whose inventory is not full. If every station is full, the
        /// current station is kept, or a random one is taken when none is set. A previous choice is
        /// overwritten only by a non-full station.
        /// </summary>
        private void SetClosestAvailableDroneStation(List<MachineDroneStation> _allDroneStations) {

            // Only one station and it has room: use it
            if(_allDroneStations.Count == 1 && !_allDroneStations[0].GetDroneStationInventory().IsFull()) {
                associatedDroneStation = _allDroneStations[0];
                return;
            }

            // Any non-full station nearer than 1e11 units replaces this starting value.
            float _distance = 1e11f;

            foreach (MachineDroneStation _station in _allDroneStations) {

                if (_station.GetDroneStationInventory().IsFull()) { continue; }
                float _distToStation = Vector3.Distance(_station.gameObject.transform.position, transform.position);

                if (_distToStation < _distance) {
                    _distance = _distToStation;
                    associatedDroneStation = _station;
                }
            }

            // Default value
            if (associatedDroneStation == null && _allDroneStations.Count > 0) {
                // The int overload excludes the upper bound, so the index stays from 0 to Count-1.
                associatedDroneStation = _allDroneStations[UnityEngine.Random.Range(0, _allDroneStations.Count)];
            }
        }
    }

}
