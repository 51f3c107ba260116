/*
 * Lets the player drag this object with the mouse and snaps it back to fixedposition on release.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class move3d : MonoBehaviour
{
    private Vector3 _vec3TargetScreenSpace;
    private Vector3 _vec3TargetWorldSpace;
    private Transform _trans;
    private Vector3 _vec3MouseScreenSpace;
    private Vector3 _vec3Offset;
    public Transform fixedposition;
    private Transform _MainGame;
    public GameObject paopao;
    // Use this for initialization
    void Awake()
    {
        _trans = transform;
        _MainGame = GameObject.Find("MainGame").transform;
    }
    /// <summary>
    /// Unity runs OnMouseDown as a coroutine when it returns IEnumerator, so the loop below spans
    /// frames. It fires only for objects with a collider.
    /// </summary>
    IEnumerator OnMouseDown()
    {
        _vec3TargetScreenSpace = Camera.main.WorldToScreenPoint(_trans.position);
        _vec3MouseScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, _vec3TargetScreenSpace.z);

        _vec3Offset = _trans.position - Camera.main.ScreenToWorldPoint(_vec3MouseScreenSpace);
        while (Input.GetMouseButton(0))
        {
            // Lowering the screen depth by 0.6 puts the dragged object 0.6 units nearer the camera
            // than where it was grabbed.
            _vec3MouseScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, _vec3TargetScreenSpace.z - 0.6f);
            _vec3TargetWorldSpace = Camera.main.ScreenToWorldPoint(_vec3MouseScreenSpace) + _vec3Offset;
            _trans.position = _vec3TargetWorldSpace;
            yield return new WaitForFixedUpdate();
        }
        // Release always returns the object to fixedposition; an unassigned fixedposition throws
        // here.
        _trans.position = fixedposition.position;

    }
}
