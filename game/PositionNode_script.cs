/*
 * Unity component that wraps a PositionNode and, at Start, sets its position to the GameObject's x
 * and y.
 */
using UnityEngine;
using DradeTra;

public class PositionNode_script : MonoBehaviour {

    public PositionNode positionNode;

    public PositionNode_script()
    {
        positionNode = new PositionNode();
    }

	// Use this for initialization
	void Start () {
        positionNode.position = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y);
	}
}
