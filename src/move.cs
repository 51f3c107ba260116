/*
 * Makes this object follow the mouse while the left button is held, keeping the grab offset and
 * the object's screen depth.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class move : MonoBehaviour {
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Starts a new drag coroutine every frame. Each one loops while the left button stays down
        // and waits one fixed-update step per pass.
        StartCoroutine(f_MouseDragModelMove());
    }

    void LateUpdate()
    {

    }
    //在拖拽物体的过程中让该物体随着鼠标移动而移动
    IEnumerator f_MouseDragModelMove()
    {
        Vector3 m_modelScreenPosition = Camera.main.WorldToScreenPoint(transform.position);
        // The offset keeps the grabbed point under the cursor, so the object's centre doesn't jump
        // to the mouse.
        Vector3 m_offest = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, m_modelScreenPosition.z));
        while (Input.GetMouseButton(0))
        {
            Vector3 m_curMouseScreenPosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, m_modelScreenPosition.z);
            Vector3 m_curMouseWorldPosition = Camera.main.ScreenToWorldPoint(m_curMouseScreenPosition) + m_offest;
            transform.position = m_curMouseWorldPosition;
            yield return new WaitForFixedUpdate();
        }
    }
}
