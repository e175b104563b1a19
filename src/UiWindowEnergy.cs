/*
 * Summarizes the world's energy balance and lists which kinds of constructed objects produce or
 * consume energy. DisplayValues reads the per-second gain and loss from the energy unit and groups
 * constructed objects with non-zero energy generation by group into energyGroupsData. It then
 * fills the three totals and toggles the no-energy elements, and ListGroupsEnergy draws consumers
 * and producers as two sorted lists. The shared list is cleared on each open and rebuilt before it
 * is listed.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace SpaceCraft
{
    public class UiWindowEnergy : UiWindow
    {
        public TextMeshProUGUI increaseValue;
        public TextMeshProUGUI decreaseValue;
        public TextMeshProUGUI generationValue;
        public List<GameObject> toHideIfNoEnergy;
        public List<GameObject> toShowNoEnergy;
        public GridLayoutGroup listGridConsumption;
        public GridLayoutGroup listGridProduction;
        public GameObject groupLineGameObject;


        private List<EnergyGroupData> energyGroupsData = new List<EnergyGroupData>();
        
        public override DataConfig.UiType GetUiIdentifier()
        {
            uiIdentifier = DataConfig.UiType.Energy;
            return uiIdentifier;
        }
        
        public override void OnOpen()
        {
            DisplayValues();
            base.OnOpen();
        }

        private void DisplayValues()
        {
            WorldUnit _unit = Managers.GetManager<WorldUnitsHandler>().GetUnit(DataConfig.WorldUnitType.Energy);
            float _increaseValue = _unit.GetIncreaseValuePersSec();
            float _decreaseValue = _unit.GetDecreaseValuePersSec();

            
            List<WorldObject> _worldObjects = WorldObjectsHandler.GetConstructedWorldObjects();
            
            energyGroupsData.Clear();
            
            foreach (WorldObject _worldObject in _worldObjects)
            {
                float _objectGeneration = _worldObject.GetUnitGeneration(DataConfig.WorldUnitType.Energy);
                
                // Objects with zero generation are ignored, so they appear in neither list.
                if (_objectGeneration == 0) continue;

                CreateOrSetEnergyGroupData(_worldObject.GetGroup(), _objectGeneration);
            }
            
            
            increaseValue.text = _unit.GetDisplayStringForValue(_increaseValue, false);
            // Abs shows the loss as a magnitude whatever its sign.
            decreaseValue.text = _unit.GetDisplayStringForValue(Mathf.Abs(_decreaseValue), false);
            // The net is gain plus loss. For example, 30 + (-45) = -15 is shown as 0 because Max
            // floors it.
            float _generation = _increaseValue + _decreaseValue;
            generationValue.text = _unit.GetDisplayStringForValue(Mathf.Max(0, _generation), false);
            // Producing elements show only when the gain exceeds the loss magnitude; equal values
            // count as not producing.
            HideElementDependingOnEnergy(_increaseValue > Mathf.Abs(_decreaseValue));
            
            ListGroupsEnergy();
        }

        private void ListGroupsEnergy()
        {
            GameObjects.DestroyAllChildren(listGridConsumption.gameObject);
            GameObjects.DestroyAllChildren(listGridProduction.gameObject);
            WorldUnit _unit = Managers.GetManager<WorldUnitsHandler>().GetUnit(DataConfig.WorldUnitType.Energy);

            
            // Ascending order lists the largest consumers first, for example -50 before -10.
            energyGroupsData = energyGroupsData.OrderBy(o => o.generation).ToList();
            foreach (EnergyGroupData _energyGroupData in energyGroupsData)
            {
                // The consumer list skips only positive totals, and the producer list below skips
                // only negative ones, so a group whose summed generation is exactly 0 passes both
                // filters.
                if (_energyGroupData.generation > 0) continue;
                
                GameObject _line = Instantiate(groupLineGameObject, listGridConsumption.transform);
                _line.GetComponent<UiGroupLine>().SetValues(_energyGroupData.group, 
                                                  _energyGroupData.number, 
                                                  _unit.GetDisplayStringForValue(_energyGroupData.generation, false));
            }

            // Descending order lists the largest producers first.
            energyGroupsData = energyGroupsData.OrderByDescending(o => o.generation).ToList();
            foreach (EnergyGroupData _energyGroupData in energyGroupsData)
            {
                if (_energyGroupData.generation < 0) continue;
                
                GameObject _line = Instantiate(groupLineGameObject, listGridProduction.transform);
                _line.GetComponent<UiGroupLine>().SetValues(_energyGroupData.group, 
                    _energyGroupData.number, 
                    _unit.GetDisplayStringForValue(_energyGroupData.generation, false));
            }
        }

        /// <summary>
        /// Finds an entry by linear search on group. A match gets its count incremented and its
        /// generation summed, so two generators of 10 each become one entry with number 2 and
        /// generation 20. Otherwise a new entry starts with number 1.
        /// </summary>
        private void CreateOrSetEnergyGroupData(Group _group, float _generation)
        {
            foreach (EnergyGroupData _energyGroupData in energyGroupsData)
            {
                if (_energyGroupData.group != _group) continue;
                
                _energyGroupData.number++;
                _energyGroupData.generation += _generation;
                
                return;
            }
            
            energyGroupsData.Add(new EnergyGroupData(_group, _generation));
        }
        
        private void HideElementDependingOnEnergy(bool _isProducing)
        {
            foreach (GameObject _gameObject in toHideIfNoEnergy)
            {
                _gameObject.SetActive(_isProducing);
            }
            
            foreach (GameObject _gameObject in toShowNoEnergy)
            {
                _gameObject.SetActive(!_isProducing);
            }
        }
    }

    /// <summary>
    /// Per-group aggregate holding the group, the summed energy generation of its constructed
    /// objects (negative values meaning consumption) and how many objects contributed.
    /// </summary>
    public class EnergyGroupData
    {
        public Group group;
        public float generation;
        public int number;

        public EnergyGroupData(Group _group, float _generation)
        {
            group = _group;
            generation = _generation;
            number = 1;
        }
    }
}
