/*
 * Empty component that requires a Hitable_Obj on the same GameObject.
 */
#region

using UnityEngine;

#endregion

[RequireComponent (typeof (Hitable_Obj))] 
public class Hitable_ObjCheckDir : MonoBehaviour
{
}
