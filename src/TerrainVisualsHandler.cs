/*
 * Keeps one TerrainLayerData per terrain layer name, holding the layer's original smoothness and
 * metallic and its saved colors. Init collects the layers, applies colors stored through
 * StoreTerrainDataFromDb, then starts moss growth, so that store call must come first. Wetness
 * blends every layer toward a wet value. ResetTerrainValues, also run by OnDestroy, puts the
 * captured values back.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SpaceCraft
{
    public class TerrainVisualsHandler : MonoBehaviour
    {
        public TerrainMossUpdater terrainMossUpdater;

        List<TerrainLayer> allLayers;
        Dictionary<string, TerrainLayerData> terrainLayerDatas;
        float previousLerpValue;
        List<JsonableTerrainLayer> jsonableTerrainLayers;

        public void InitTerrainVisualsHandler()
        {
            // A non-null dictionary means init already ran, so repeated calls do nothing.
            if (terrainLayerDatas != null)
            {
                return;
            }

            allLayers = new List<TerrainLayer>();
            foreach (Terrain terra in FindObjectsOfType<Terrain>())
            {
                foreach (TerrainLayer TL in terra.terrainData.terrainLayers)
                {
                    if (!allLayers.Contains(TL))
                    {
                        allLayers.Add(TL);
                    }
                }
            }




            terrainLayerDatas = new Dictionary<string, TerrainLayerData>();

            // Walking backward keeps the indices of unvisited entries valid while RemoveAt shifts
            // the list.
            for (int i = allLayers.Count - 1; i > -1; i--) // that ll remove empty terrain layer
            {
                if (allLayers[i] == null)
                {
                    allLayers.RemoveAt(i);
                }
            }

            foreach (TerrainLayer TL in allLayers)
            {
                // Layers sharing a name share one data entry, and the first layer met supplies the
                // stored originals.
                if (!terrainLayerDatas.ContainsKey(TL.name))
                {
                    terrainLayerDatas[TL.name] = new TerrainLayerData(TL, TL.name, TL.smoothness, TL.metallic);
                }
            }

            SetTerrainsColorsFromDb();
        }

        public void SetTerrainWetness(float _lerpValue, float _wetness)
        {

            if (_wetness <= 0)
            {
                return;
            }

            float relativelitlleUpdateValue = 0.025f;// we set percentage of wetness to is can be only in performance mode/it wont decrease the qulity too much when performance mode
            relativelitlleUpdateValue = Performances.ReduceFloatAccordingToLevel(relativelitlleUpdateValue, -30);
            // Lerp changes smaller than the threshold are skipped, except a lerp of 0. The
            // threshold is 0.025 scaled by quality, e.g. 0.0475 at quality 1 and 0.0175 at quality
            // 5. previousLerpValue moves only when an update is applied, so small steps add up
            // until they cross it.
            if (_lerpValue != 0 && Mathf.Abs(_lerpValue - previousLerpValue) < relativelitlleUpdateValue)
            {
                return;
            }
            if (allLayers == null)
            {
                return;
            }

            foreach (TerrainLayer TL in allLayers)
            {
                TerrainLayerData data = GetTerrainLayerDataByName(TL.name);


                // Blends from the originals captured at init, not from the current values, so
                // repeated calls do not compound.
                TL.smoothness = Mathf.Lerp(data.smoothness, _wetness, _lerpValue);
                TL.metallic = Mathf.Lerp(data.metallic, _wetness, _lerpValue);
            }

            previousLerpValue = _lerpValue;
        }

        public void SetTerrainLayerData(string _layerName, Color _colorBase, Color _colorCustom, int _colorBaseLerp, int _colorCustomLerp)
        {
            TerrainLayerData data = GetTerrainLayerDataByName(_layerName);
            // Unknown layer names are ignored, which also covers stored records for layers not in
            // the scene.
            if (data == null)
            {
                return;
            }
            data.SetColorBase(_colorBase);
            data.SetColorCustom(_colorCustom);
            data.SetColorBaseLerp(_colorBaseLerp);
            data.SetColorCustomLerp(_colorCustomLerp);
        }

        void SetTerrainsColorsFromDb()
        {
            foreach (JsonableTerrainLayer jsonTerrainLayer in jsonableTerrainLayers)
            {
                SetTerrainLayerData(jsonTerrainLayer.layerId, DataTreatments.StringToColor(jsonTerrainLayer.colorBase), DataTreatments.StringToColor(jsonTerrainLayer.colorCustom), jsonTerrainLayer.colorBaseLerp, jsonTerrainLayer.colorCustomLerp);
            }

            foreach (TerrainLayer TL in allLayers)
            {
                GetTerrainLayerDataByName(TL.name).UpdateLayerColor();
            }


            // Moss growth starts only after saved colors and lerps are applied, so it continues
            // from the restored state.
            terrainMossUpdater.StartMossUpdating();
        }

        public List<TerrainLayerData> GetTerrainLayersData()
        {
            // A new list on each call, so callers can reorder it freely, but the TerrainLayerData
            // objects inside are the live ones.
            return new List<TerrainLayerData>(terrainLayerDatas.Values);
        }


        public void StoreTerrainDataFromDb(List<JsonableTerrainLayer> _jsonableTerrainLayers)
        {
            jsonableTerrainLayers = _jsonableTerrainLayers;
        }

        void OnDestroy()
        {
            ResetTerrainValues();
        }
        public void ResetTerrainValues()
        {

            if (allLayers == null)
            {
                return;
            }
            foreach (TerrainLayer TL in allLayers)
            {
                TerrainLayerData data = GetTerrainLayerDataByName(TL.name);

                TL.smoothness = data.smoothness;
                TL.metallic = data.metallic;
                TL.diffuseRemapMax = Color.white;
            }
        }

        /// <summary>
        /// Returns null for names that were not present at init.
        /// </summary>
        TerrainLayerData GetTerrainLayerDataByName(string _name)
        {
            if (!terrainLayerDatas.ContainsKey(_name))
            {
                return null;
            }
            else
            {
                return terrainLayerDatas[_name];
            }

        }
    }
}
