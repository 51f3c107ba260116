/*
 * Lets the player drag this object sideways along a fixed track. While it is held, it activates
 * the huasa child under MainGame and plays sound 0 on loop from GameData's AudioController. On
 * release it hides that child, stops the sound and returns to fixedposition. Awake deactivates the
 * object, so it gets no clicks until something activates it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class movelinyu : MonoBehaviour {
    private Vector3 _vec3TargetScreenSpace;
    private Vector3 _vec3TargetWorldSpace;
    private Transform _trans;
    private Vector3 _vec3MouseScreenSpace;
    private Vector3 _vec3Offset;
    public Transform fixedposition;
    private Transform _MainGame;
    bool isopenwater;//控制花洒喷水
    // Use this for initialization
    void Awake()
    {
        _trans = transform;
        _MainGame = GameObject.Find("MainGame").transform;
        gameObject.SetActive(false);
    }
    IEnumerator OnMouseDown()
    {
        _vec3TargetScreenSpace = Camera.main.WorldToScreenPoint(_trans.position);
        // Uses the object's own screen y instead of the mouse y, so vertical mouse movement is
        // ignored.
        _vec3MouseScreenSpace = new Vector3(Input.mousePosition.x, _vec3TargetScreenSpace.y, _vec3TargetScreenSpace.z);
        _vec3Offset = _trans.position - Camera.main.ScreenToWorldPoint(_vec3MouseScreenSpace);
        while (Input.GetMouseButton(0))
        {
            _MainGame.Find("AllGameObject/bath_room/weishengjian/huasa/huasa").gameObject.SetActive(true);

            // isopenwater starts the sound once per drag, though huasa is activated again on every
            // pass.
            if (!isopenwater)
            {
                GameObject.Find("GameData").GetComponent<AudioController>().PlaySound(0, true);
                isopenwater = true;
            }
            // The depth is 0.45 nearer the camera than at the grab.
            _vec3MouseScreenSpace = new Vector3(Input.mousePosition.x, _vec3TargetScreenSpace.y, _vec3TargetScreenSpace.z - 0.45f);
            _vec3TargetWorldSpace = Camera.main.ScreenToWorldPoint(_vec3MouseScreenSpace) + _vec3Offset;
            float headX;
            // Clamps x to between 0.35 and 0.8 world units, so a target of 0.9 becomes 0.8; y is
            // then pinned at 0.763.
            if (_vec3TargetWorldSpace.x < 0.35f)
            {
                headX = 0.35f;
            }
            else if (_vec3TargetWorldSpace.x > 0.8f)
            {
                headX = 0.8f;
            }
            else 
            {
                headX = _vec3TargetWorldSpace.x;
            }
            _trans.position = new Vector3(headX, 0.763f, _vec3TargetWorldSpace.z);
            yield return new WaitForFixedUpdate();
        }
        _MainGame.Find("AllGameObject/bath_room/weishengjian/huasa/huasa").gameObject.SetActive(false);
        GameObject.Find("GameData").GetComponent<AudioController>().SoundStop();
        // Cleared so the next drag starts the sound again.
        isopenwater = false;
        _trans.position = fixedposition.position;

    }
}
