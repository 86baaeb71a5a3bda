/*
 * Shows sauce in a ladle by turning on one fill mesh out of a serialized set of states, each of
 * which pairs a mesh with a gram capacity and a pizza size. A fill state is chosen by exact or
 * nearest weight, or by pizza size. A zero or negative weight hides every mesh. UpdateMaterial
 * looks up the sauce's configuration, loads its ladle material from an asset bundle, tints a copy
 * with the sauce colour, and puts that copy on every fill mesh. The component also moves and
 * smoothly turns the ladle object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Pizza.Decoration
{
    public class PizzaDecorationLadleComponent : MonoBehaviour
    {
        #region Public serializable attributes

        #endregion
        #region Public attributes

        #endregion
        #region Private serializable attributes 
        [SerializeField]
        private GameObject pizzaSauceLadle;
        [SerializeField]
        private Transform pizzaSauceLadleDefaultTransform;
        
        [SerializeField]
        private PizzaDecorationLadleSauceStatesCollection ladleStatesDatas;

        #endregion 
        #region Private attributes
        private Material colorizeSauceMat;
        #endregion
        #region Public properties
        public GameObject PizzaSauceLadle => pizzaSauceLadle;

        public Transform PizzaSauceLadleDefaultTransform => pizzaSauceLadleDefaultTransform;

        public PizzaDecorationLadleSauceStatesCollection LadleStatesDatas => ladleStatesDatas;

        /// <summary>
        /// Last weight passed in; ClearLadle resets it to 0.
        /// </summary>
        public float GramsWeight { get; private set; }

        #endregion
        #region Private properties

        #endregion
        #region Public methods

        /// <summary>
        /// Called by Unity when game object awakes.
        /// Initialize class variables as needed.
        /// </summary>
        void Awake()
        {
            ClearLadle();
        }

        public void UpdateMaterial(PizzaSauceStats pizzaSauceStats)
        {
            PizzaSauceResourcesData sauceResourcesData = Game.Configurations.Pizza.Sauce.GetPizzaSauceResourcesDataByRecipeID(pizzaSauceStats.RecipeID);

            // A missing configuration or asset leaves the current material in place.
            if(sauceResourcesData == null)
            {
                return;
            }

            Material ladleSauceMat = Game.AssetBundles.LoadAsset<Material>(sauceResourcesData.AssetBundlePath, sauceResourcesData.AssetBundleMaterialForSauceInLadleName);

            if(ladleSauceMat == null)
            {
                return;
            }

            // A tinted copy, so the bundle's material stays unchanged; every fill mesh shares this
            // one instance, and the copy it replaces is destroyed.
            if (colorizeSauceMat != null)
                Destroy(colorizeSauceMat);
            colorizeSauceMat = new Material(ladleSauceMat)
            {
                color = pizzaSauceStats?.FluidColorData.EvaluateColor() ?? default(Color)
            };

            LadleStatesDatas.SetMaterial(colorizeSauceMat);
        }

        public void UpdateFillVolume(float gramsWeight)
        {
            GramsWeight = gramsWeight;

            if (GramsWeight > 0f)
            {
                // An exact capacity match shows that state's mesh. Otherwise the nearest capacity
                // is used: with capacities 50, 100 and 150, a weight of 120 shows the 100 mesh.
                if (ladleStatesDatas.DataCollection.Any(value => value.VolumeCapacity == GramsWeight))
                {
                    foreach (var ladleStateData in ladleStatesDatas.DataCollection)
                    {
                        ladleStateData.FillMeshObject.SetActive(false);
                    }

                    ladleStatesDatas.GetFillMeshObjectByGramsWeight(gramsWeight)?.SetActive(true);
                }
                else
                {
                    SetActiveFillMeshByClosestGramsWeight(gramsWeight);
                    return;
                }
            }
            else
            {
                ClearLadle();
            }
        }

        /// <summary>
        /// Chooses the mesh by pizza size; the weight only decides between showing and clearing.
        /// When no state has that size, all meshes stay hidden.
        /// </summary>
        public void UpdateFillVolume(float gramsWeight, PizzaSize pizzaSize)
        {
            GramsWeight = gramsWeight;

            if (GramsWeight > 0f)
            {
                foreach (var ladleStateData in ladleStatesDatas.DataCollection)
                {
                    ladleStateData.FillMeshObject.SetActive(false);
                }

                ladleStatesDatas.GetFillMeshObjectByPizzaSize(pizzaSize)?.SetActive(true);
            }
            else
            {
                ClearLadle();
            }
        }

        private void SetActiveFillMeshByClosestGramsWeight(float gramsWeight)
        {
            // Keeps the later entry on ties, because the comparison is strict: with capacities 100
            // and 150, a weight of 125 picks 150. Aggregate throws on an empty collection, so at
            // least one state must exist.
            var closestState = ladleStatesDatas.DataCollection.Aggregate((x, y) => Mathf.Abs(x.VolumeCapacity - gramsWeight) < Mathf.Abs(y.VolumeCapacity - gramsWeight) ? x : y);

            foreach (var ladleStateData in ladleStatesDatas.DataCollection)
            {
                ladleStateData.FillMeshObject.SetActive(false);
            }

            ladleStatesDatas.GetFillMeshObjectByGramsWeight(closestState.VolumeCapacity)?.SetActive(true);
        }

        /// <summary>
        /// Called from Awake, so the ladle starts with every fill mesh hidden.
        /// </summary>
        public void ClearLadle()
        {
            GramsWeight = 0f;

            foreach (var ladleStateData in ladleStatesDatas.DataCollection)
            {
                ladleStateData.FillMeshObject.SetActive(false);
            }
        }

        public void MoveTo(Transform target)
        {
            // A null target leaves the ladle where it is.
            if(target == null)
            {
                return;
            }

            PizzaSauceLadle.transform.position = target.position;
            PizzaSauceLadle.transform.rotation = target.rotation;
        }

        public void SmoothRotateTo(Vector3 target, float interpolationRatio = 10f, float updateRotationThreshold = 0.0001f, bool instantRotation = false)
        {
            Vector3 targetDirection = (target - PizzaSauceLadle.transform.position).normalized;

            Quaternion newRotation = Quaternion.LookRotation(targetDirection);

            // Skips the slerp when the direction points almost straight down, where LookRotation
            // with the default up vector is ill-defined. Each frame covers deltaTime × ratio of
            // the remaining turn, for example 0.016 × 10 = 0.16.
            if (Vector3.Distance(targetDirection, -Vector3.up) > updateRotationThreshold)
            {
                PizzaSauceLadle.transform.rotation = Quaternion.Slerp(PizzaSauceLadle.transform.rotation, newRotation, Time.deltaTime * interpolationRatio);
            }

            // Snaps to the target rotation after the slerp, even for a straight-down direction.
            if (instantRotation)
            {
                PizzaSauceLadle.transform.rotation = newRotation;
            }
        }
        #endregion
    }

    /// <summary>
    /// Although the class derives from List, its methods read only the serialized dataCollection
    /// field.
    /// </summary>
    [Serializable]
    public class PizzaDecorationLadleSauceStatesCollection : List<PizzaDecorationLadleStatesData>
    {
        #region Private serializable attributes
        [SerializeField]
        private float maxVolumeCapacity;
        [SerializeField]
        private List<PizzaDecorationLadleStatesData> dataCollection;
        #endregion
        #region Public properties

        #region Public serializable properties
        public float MaxVolumeCapacity => maxVolumeCapacity;

        public List<PizzaDecorationLadleStatesData> DataCollection => dataCollection;
        #endregion

        #endregion

        #region Public methods
        public GameObject GetFillMeshObjectByPizzaSize(PizzaSize pizzaSize)
        {
            // Find returns the first matching state, or null when none matches.
            return dataCollection.Find(value => value.PizzaSize == pizzaSize)?.FillMeshObject;
        }

        public GameObject GetFillMeshObjectByGramsWeight(float gramsWeight)
        {
            // Uses Mathf.Approximately, so capacities that differ only by float rounding still
            // match.
            return dataCollection.Find(value => Mathf.Approximately(value.VolumeCapacity, gramsWeight))?.FillMeshObject;
        }

        public float GetGramsWeightByPizzaSize(PizzaSize pizzaSize)
        {
            // Returns -1 when no state has that size.
            return dataCollection.Find(value => value.PizzaSize == pizzaSize)?.VolumeCapacity ?? -1f;
        }

        public void SetMaterial(Material material)
        {
            foreach (var ladleStateData in DataCollection)
            {
                // Every fill object must have a MeshRenderer; all of them get the same material
                // instance.
                ladleStateData.FillMeshObject.GetComponent<MeshRenderer>().material = material;
            }
        }
        #endregion
    }

    [Serializable]
    public class PizzaDecorationLadleStatesData
    {
        #region Serializable attributes

        [SerializeField]
        private GameObject fillMeshObject;
        [SerializeField]
        private float volumeCapacity;
        [SerializeField]
        private PizzaSize pizzaSize;
        #endregion
        #region Public attributes

        #endregion
        #region Private attributes

        #endregion
        #region Public properties
        public GameObject FillMeshObject { get => fillMeshObject; set => fillMeshObject = value; }

        public float VolumeCapacity => volumeCapacity;

        public PizzaSize PizzaSize => pizzaSize;
        #endregion
        #region Private properties

        #endregion
    }
}
