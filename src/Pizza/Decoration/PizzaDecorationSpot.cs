/*
 * A place on the counter where a pizza is decorated: it holds the pizza or dough lying there and
 * the point the camera looks down from.
 */
using UnityEngine;

namespace Pizza.Decoration
{
    public class PizzaDecorationSpot : MonoBehaviour
    {
        [SerializeField] private Transform cameraPoint;

        public Transform CameraPoint => cameraPoint;
        public PizzaBase CurrentPizza => GetComponentInChildren<PizzaBase>();
        public PizzaDough CurrentPizzaDough => GetComponentInChildren<PizzaDough>();
    }
}
