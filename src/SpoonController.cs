/*
 * Declares SpoonController, a Tool subclass that adds no members.
 */
using UnityEngine;
using WIUtils;
using BehaviorDesigner.Runtime;

public class SpoonController : Tool
{

}
