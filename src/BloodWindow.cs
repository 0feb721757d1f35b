/*
 * Window subclass with no members of its own; behaviour comes from Window.
 */
using UnityEngine;
using UnityEngine.UI;


public class BloodWindow:Window
{
}
