/*
 * Builds two read-only text reports each time the window opens. One has a line per water volume
 * giving its name and its start and end terraform stage names. The other has a line per listed
 * terraform stage giving its id and the unit string the world-units manager returns for it. Lines
 * are joined with "<br>", which TextMeshPro renders as a line break.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace SpaceCraft
{
    public class UiWindowBalancing : UiWindow
    {
        public TextMeshProUGUI waterInfos;
        public TextMeshProUGUI terraStageMoreInfos;
        public List<TerraformStage> terraStagesToList;


        public override DataConfig.UiType GetUiIdentifier()
        {
            uiIdentifier = DataConfig.UiType.Balancing;
            return uiIdentifier;
        }

        public override void OnOpen()
        {
            DisplayInfos();
            base.OnOpen();
        }


        private void DisplayInfos()
        {
            List<GameObject> _waters = Managers.GetManager<WaterHandler>().GetAllWaterVolumes();
            
            // Cleared first so that reopening the window rebuilds the list instead of appending to
            // the previous text.
            waterInfos.text = "";
            foreach (GameObject _waterGo in _waters)
            {
                waterInfos.text += _waterGo.name;
                waterInfos.text += " : " + Readable.GetTerraformStageName(_waterGo.GetComponent<WorldUnitPositioning>().GetStartTerraStage());
                waterInfos.text += " > " + Readable.GetTerraformStageName(_waterGo.GetComponent<WorldUnitPositioning>().GetEndTerraStage());
                
                waterInfos.text += "<br>";
            }
            
            terraStageMoreInfos.text = "";
            foreach(TerraformStage _terraStage in terraStagesToList)
            {
                // Empty slots in the serialized list are skipped rather than printed.
                if (_terraStage == null) continue;
                
                terraStageMoreInfos.text += _terraStage.GetTerraId() + " : ";
                terraStageMoreInfos.text += Managers.GetManager<WorldUnitsHandler>().GetDisplayStringUnitForTerraStage(_terraStage);
                terraStageMoreInfos.text += "<br>";
            }
        }
    }
}
