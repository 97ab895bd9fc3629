/*
 * Declares a class with no members; nothing here runs or holds state.
 */
using UnityEngine; 

public class GeneralSharingiOSBridge{

}
