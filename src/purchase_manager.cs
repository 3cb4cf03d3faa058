/*
 * Declares an empty component class with no fields or methods.
 */
using UnityEngine;
using EasyMobile;

public class purchase_manager : MonoBehaviour {

}
