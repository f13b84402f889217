/*
 * A Unity component that edits a graph of path nodes placed in the scene. Each node is a
 * GameObject with a sprite and a PositionNode_script, and that script's positionNode holds the
 * node's position and links. Each frame, Update takes a left click and acts on it according to
 * _option: it creates a node at the cursor, removes the nodes under it, or uses a two-click
 * selection kept in _pSelected to link or unlink two nodes. It then draws every link as a debug
 * line. The live nodes are the first _count entries of _mapGO; SaveMap passes them to PathMap
 * under _fileName, and LoadMap clears the scene and rebuilds it from the nodes PathMap returns.
 */
using System;
using ELTADOR_MadMath;
using DradeTra;

/// <summary>
/// Editor component: a left click acts according to the current mode, and number keys 1 to 4 pick
/// the mode.
/// </summary>
public sealed class PathMapGenerator : UnityEngine.MonoBehaviour
{

    /// <summary>
    /// Only the first _count entries are live; this array and the scene objects in it are kept in
    /// step by AddObject and RemoveObject.
    /// </summary>
    public UnityEngine.GameObject[] _mapGO;
    /// <summary>
    /// This is the number of live entries, the index of the next free slot, and the number used in
    /// new node names.
    /// </summary>
    protected int _count;
    /// <summary>
    /// The number of slots added when _mapGO is full; it starts at 2, and the setter keeps it at 1
    /// or more.
    /// </summary>
    protected int _resizeValue;

    /// <summary>
    /// The x and y scale given to each node as it is created; it also sets that node's click
    /// radius, which is half the sprite width times this value.
    /// </summary>
    private float _spriteScaleOnScreen;

    private EditOption _option;
    /// <summary>
    /// The first node clicked in a connect or disconnect mode; while it is null, the next click
    /// picks a node instead of linking one.
    /// </summary>
    private UnityEngine.GameObject _pSelected;

    /// <summary>
    /// Passed as is to PathMap.SaveMap and PathMap.LoadMap, and null until it is set.
    /// </summary>
    private string _fileName;

    public PathMapGenerator()
    {
        _count = 0;
        _resizeValue = 2;
        // The array starts with one slot, so the first AddObject fills it and the second has to
        // grow it.
        _mapGO = new UnityEngine.GameObject[1];
        _spriteScaleOnScreen = 0.1f;
        _option = EditOption.ADDING;
        _pSelected = null;
        _fileName = null;
    }

    public int resizeValue
    {
        get { return _resizeValue; }
        set
        {
            // Zero or a negative value becomes 1, so AddObject always grows the array by at least
            // one slot; for example, -3 is stored as 1.
            if (value <= 0)
            {
                value = 1;
            }
            _resizeValue = value;
        }
    }

    public float spriteScaleOnScreen
    {
        get { return _spriteScaleOnScreen; }
        set
        {
            // A negative value is stored as 0; nodes created after that get a zero scale and a
            // zero click radius.
            if (value < 0)
            {
                value = 0;
            }
            _spriteScaleOnScreen = value;
        }
    }

    public string fileName
    {
        get { return _fileName; }
        set
        {
            _fileName = value;
        }
    }

    public string GetOptionOfEdition_asString()
    {
        switch (_option)
        {
            case EditOption.ADDING:
                return "Creating";
            case EditOption.REMOVING:
                return "Removing";
            case EditOption.CONNECTING:
                return "Connecting";
            case EditOption.DISCONNECTING:
                return "Disconnecting";
        }

        // This is reached only when _option holds a value the enum does not name.
        return "ERROR";
    }

    public int GetOptionOfEdition_asInt()
    {
        // The result is 0 to 3 in enum order: ADDING 0, REMOVING 1, CONNECTING 2, DISCONNECTING 3.
        return (int)_option;
    }

    public void ChangeOption()
    {
        // Trace: ADDING 0 goes to 1, REMOVING; REMOVING 1 goes to 2, which is caught below and
        // becomes ADDING; from CONNECTING or DISCONNECTING the value reaches 3 or 4 and also
        // returns to ADDING.
        _option++;

        // Switches between ADDING and REMOVING only.
        if (_option >= EditOption.CONNECTING)
        {
            _option = EditOption.ADDING;
        }

        _pSelected = null;
    }

    /// <summary>
    /// Switches between CONNECTING and DISCONNECTING only; from ADDING or REMOVING it goes to
    /// CONNECTING.
    /// </summary>
    public void ChangeOption2()
    {
        // Trace: ADDING 0 goes to 1, which is below 2 and becomes CONNECTING; CONNECTING 2 goes to
        // 3, DISCONNECTING; DISCONNECTING 3 goes to 4, which is above 3 and wraps to CONNECTING.
        _option = _option + 1;

        if (_option > EditOption.DISCONNECTING)
        {
            _option = EditOption.CONNECTING;
        }else
        if (_option < EditOption.CONNECTING)
        {
            _option = EditOption.CONNECTING;
        }

        _pSelected = null;
    }

    /// <summary>
    /// Appends o after the live entries and always returns true; o is not checked, so a null or
    /// repeated object is stored as given.
    /// </summary>
    public bool AddObject(UnityEngine.GameObject o)
    {
        if (_mapGO.Length > _count)
        {
            _mapGO[_count] = o;
            _count++;
        }
        else
        {
            UnityEngine.GameObject[] aux_array = _mapGO;

            // The array is full only when Length equals _count, so every old slot is live and gets
            // copied. With the defaults the length goes 1, 3, 5 and so on.
            _mapGO = new UnityEngine.GameObject[_mapGO.Length + _resizeValue];

            for (int i = 0; i < aux_array.Length; i++)
            {
                _mapGO[i] = aux_array[i];
            }

            _mapGO[_count] = o;
            _count++;
        }

        return true;
    }

    /// <summary>
    /// Returns false when index is _count or more. Otherwise it builds a same-length array with the
    /// later entries moved down one, which keeps the order: removing index 1 from [A, B, C] gives
    /// [A, C].
    /// </summary>
    public bool RemoveObject(int index)
    {

        if (index < _count)
        {
            UnityEngine.GameObject[] aux_array = _mapGO;

            // Slots from the new _count up to Length are left null.
            _mapGO = new UnityEngine.GameObject[_mapGO.Length];

            _count--;

            for (int i = 0; i < _count; i++)
            {
                if (i >= index)
                {
                    _mapGO[i] = aux_array[i + 1];
                }
                else
                {
                    _mapGO[i] = aux_array[i];
                }
            }

            // Unlinks the node from every neighbour before the object is destroyed, so no other
            // node keeps an edge to it.
            aux_array[index].GetComponent<PositionNode_script>().positionNode.SelfRemoveFromAll();

            // Unity destroys the object at the end of the frame, so it still exists for the rest
            // of this Update, while _mapGO already no longer holds it.
            UnityEngine.Object.Destroy(aux_array[index]);

            return true;
        }

        return false;
    }

    /// <summary>
    /// Builds a node object at world x, y with z 0 but does not add it to _mapGO; callers pass the
    /// result to AddObject.
    /// </summary>
    private UnityEngine.GameObject CreateFullObjectAt(float x, float y)
    {
        UnityEngine.Sprite aux_sprite = UnityEngine.Resources.Load<UnityEngine.Sprite>("PositionNodeSprite");

        UnityEngine.GameObject aux_go = new UnityEngine.GameObject();

        aux_go.AddComponent<UnityEngine.SpriteRenderer>().sprite = aux_sprite;
        // Order 100 draws the node above sprites with a lower sortingOrder in the same sorting
        // layer.
        aux_go.GetComponent<UnityEngine.SpriteRenderer>().sortingOrder = 100;

        // The name comes from the current count, so names can repeat after removals.
        aux_go.name = "PN" + _count;

        //-----------------------------------------
        aux_go.transform.position = new UnityEngine.Vector3(x, y);
        aux_go.transform.localScale = new UnityEngine.Vector3(_spriteScaleOnScreen, _spriteScaleOnScreen);
        //-----------------------------------------
        (aux_go.AddComponent("PositionNode_script") as PositionNode_script).positionNode.position = new UnityEngine.Vector2(aux_go.transform.position.x, aux_go.transform.position.y);

        return aux_go;
    }

    /// <summary>
    /// The same as the overload above, except that the given node is attached as is; its position
    /// is not overwritten here, and the caller passes that node's own x and y.
    /// </summary>
    private UnityEngine.GameObject CreateFullObjectAt(float x, float y, PositionNode pn)
    {
        UnityEngine.Sprite aux_sprite = UnityEngine.Resources.Load<UnityEngine.Sprite>("PositionNodeSprite");

        UnityEngine.GameObject aux_go = new UnityEngine.GameObject();

        aux_go.AddComponent<UnityEngine.SpriteRenderer>().sprite = aux_sprite;
        aux_go.GetComponent<UnityEngine.SpriteRenderer>().sortingOrder = 100;

        aux_go.name = "PN" + _count;

        //-----------------------------------------
        aux_go.transform.position = new UnityEngine.Vector3(x, y);
        aux_go.transform.localScale = new UnityEngine.Vector3(_spriteScaleOnScreen, _spriteScaleOnScreen);
        //-----------------------------------------
        (aux_go.AddComponent("PositionNode_script") as PositionNode_script).positionNode = pn;

        return aux_go;
    }

    public void ClearMap()
    {
        // RemovePN shifts the live entries and swaps in a new array, while this loop keeps walking
        // the old one, so every original object still gets a removal attempt.
        foreach (UnityEngine.GameObject aux_go in _mapGO)
        {
            RemovePN(aux_go);
        }
    }

    private PositionNode[] ConvertObjectsToNodesFrom(UnityEngine.GameObject[] objectsWithNodes)
    {
        // The array is exactly _count long, so PathMap receives no spare slots.
        PositionNode[] newNodes = new PositionNode[_count];

        for (int i = 0; i < _count; i++)
        {
            newNodes[i] = objectsWithNodes[i].GetComponent<PositionNode_script>().positionNode;
        }

        return newNodes;
    }

    private void ConvertNodesToObjectsFrom(PositionNode[] nodes, int count)
    {
        // count comes from the PathMap, and nodes is read only up to count, not to its full
        // length.
        for (int i = 0; i < count; i++)
        {
            // The loaded node objects themselves are reused, so the links made during load carry
            // over into the scene.
            AddObject(CreateFullObjectAt(nodes[i].position.x, nodes[i].position.y, nodes[i]));
        }
    }

    public void SaveMap()
    {
        // The outcome of the save is only logged; nothing in this class changes either way.
        PathMap aux_pm = new PathMap(ConvertObjectsToNodesFrom(_mapGO), _count);

        if (aux_pm.SaveMap(_fileName))
        {
            UnityEngine.Debug.Log("Salvou");
        }
        else
        {
            UnityEngine.Debug.Log("Nao salvou");
        }
    }

    /// <summary>
    /// The scene is cleared even when loading fails, which leaves an empty map.
    /// </summary>
    public void LoadMap()
    {
        ClearMap();

        // A fresh PathMap is used for each load, so nodes from an earlier load cannot carry over.
        PathMap auxPm = new PathMap();

        if (auxPm.LoadMap(_fileName))
        {
            UnityEngine.Debug.Log("Carregou");
        }
        else 
        {
            UnityEngine.Debug.Log("Nao tem arquivo");
        }

        ConvertNodesToObjectsFrom(auxPm.GetAllNodes(), auxPm.count);
    }

    public void CreatePN()
    {
        // The cursor is converted to world space twice, once for x and once for y, and the world z
        // is dropped because the node is built at z 0.
        AddObject(CreateFullObjectAt(UnityEngine.Camera.main.ScreenToWorldPoint(UnityEngine.Input.mousePosition).x, UnityEngine.Camera.main.ScreenToWorldPoint(UnityEngine.Input.mousePosition).y));
    }

    public void RemovePN(UnityEngine.GameObject o)
    {
        // The loop re-reads _count after each removal, so the entry shifted into index i is
        // skipped.
        for (int i = 0; i < _count; i++)
        {
            // Unity's Equals compares by reference here, so only the exact object passed in
            // matches.
            if (o.Equals(_mapGO[i]))
            {
                RemoveObject(i);
            }
        }
    }

    public void ConnectPN(UnityEngine.GameObject op1, UnityEngine.GameObject op2)
    {
        // Both objects must carry a PositionNode_script. The edge is added from op1's node to
        // op2's node through AddNode.
        op1.GetComponent<PositionNode_script>().positionNode.AddNode(op2.GetComponent<PositionNode_script>().positionNode);
    }

    public void DisconnectPN(UnityEngine.GameObject op1, UnityEngine.GameObject op2)
    {
        op1.GetComponent<PositionNode_script>().positionNode.RemoveNode(op2.GetComponent<PositionNode_script>().positionNode);
    }

    

    void Update()
    {
        // The click counts only on the frame the left button goes down; holding the button does
        // nothing more.
        if (UnityEngine.Input.GetMouseButtonDown(0))
        {
            switch (_option)
            {
                case EditOption.ADDING:

                    CreatePN();

                    break;

                case EditOption.REMOVING:

                    // There is no break in this loop, so every node within its radius of the
                    // cursor is removed by one click.
                    foreach (UnityEngine.GameObject auxo in _mapGO)
                    {
                        if (auxo)
                        {
                            UnityEngine.Bounds aux_bounds = auxo.GetComponent<UnityEngine.SpriteRenderer>().sprite.bounds;
                            // The hit radius is half the sprite's scaled width; with a width of 1
                            // and a scale of 0.1 that is 0.05 world units.
                            float thisColliderRadius = (aux_bounds.size.x * auxo.transform.localScale.x) / 2;
                            UnityEngine.Vector3 aux_otherPos = auxo.transform.position;
                            // The cursor is built with z 0, like the nodes, so only x and y
                            // separate them.
                            UnityEngine.Vector3 aux_mousePos = new UnityEngine.Vector3(UnityEngine.Camera.main.ScreenToWorldPoint(UnityEngine.Input.mousePosition).x, UnityEngine.Camera.main.ScreenToWorldPoint(UnityEngine.Input.mousePosition).y);

                            if (MadMath.DistBetweenDots(aux_otherPos, aux_mousePos) < thisColliderRadius)
                            {
                                // The array being looped over is the one captured at loop start,
                                // so removals do not upset this iteration.
                                RemovePN(auxo);
                            }
                        }
                    }

                    break;

                case EditOption.CONNECTING:

                    bool connected = false;
                    // The second click connects the selected node to the one under the cursor.
                    // Clicking empty space clears the selection. After a connection the selection
                    // stays, so one node can link to several in turn.
                    if (_pSelected)//para reconectar com outro objeto
                    {
                        // In array order, the first node under the cursor wins. Clicking the
                        // selected node itself passes it to ConnectPN as both ends.
                        foreach (UnityEngine.GameObject auxo in _mapGO)
                        {
                            if (auxo)
                            {
                                UnityEngine.Bounds aux_bounds = auxo.GetComponent<UnityEngine.SpriteRenderer>().sprite.bounds;
                                float thisColliderRadius = (aux_bounds.size.x * auxo.transform.localScale.x) / 2;
                                UnityEngine.Vector3 aux_otherPos = auxo.transform.position;
                                UnityEngine.Vector3 aux_mousePos = new UnityEngine.Vector3(UnityEngine.Camera.main.ScreenToWorldPoint(UnityEngine.Input.mousePosition).x, UnityEngine.Camera.main.ScreenToWorldPoint(UnityEngine.Input.mousePosition).y);

                                if (MadMath.DistBetweenDots(aux_otherPos, aux_mousePos) < thisColliderRadius)
                                {
                                    ConnectPN(_pSelected, auxo);
                                    connected = true;
                                    break;
                                }
                            }
                        }

                        if (!connected)//nao/ja conectou
                        {
                            _pSelected = null;
                        }

                    }
                    else
                    {
                        // With nothing selected, a click on a node only selects it; no link is
                        // made until the next click.
                        foreach (UnityEngine.GameObject auxo in _mapGO)
                        {
                            if (auxo)
                            {
                                UnityEngine.Bounds aux_bounds = auxo.GetComponent<UnityEngine.SpriteRenderer>().sprite.bounds;
                                float thisColliderRadius = (aux_bounds.size.x * auxo.transform.localScale.x) / 2;
                                UnityEngine.Vector3 aux_otherPos = auxo.transform.position;
                                UnityEngine.Vector3 aux_mousePos = new UnityEngine.Vector3(UnityEngine.Camera.main.ScreenToWorldPoint(UnityEngine.Input.mousePosition).x, UnityEngine.Camera.main.ScreenToWorldPoint(UnityEngine.Input.mousePosition).y);

                                if (MadMath.DistBetweenDots(aux_otherPos, aux_mousePos) < thisColliderRadius)
                                {
                                    _pSelected = auxo;
                                    break;
                                }
                            }
                        }

                    }
                    break;

                case EditOption.DISCONNECTING:

                    // Works like connecting, but removes the edge instead.
                    if (_pSelected)
                    {
                        bool disconnect = false;
                        // The search runs as in connecting: the first node hit is passed to
                        // DisconnectPN, and that ends the loop.
                        foreach (UnityEngine.GameObject auxo in _mapGO)
                        {
                            if (auxo)
                            {
                                UnityEngine.Bounds aux_bounds = auxo.GetComponent<UnityEngine.SpriteRenderer>().sprite.bounds;
                                float thisColliderRadius = (aux_bounds.size.x * auxo.transform.localScale.x) / 2;
                                UnityEngine.Vector3 aux_otherPos = auxo.transform.position;
                                UnityEngine.Vector3 aux_mousePos = new UnityEngine.Vector3(UnityEngine.Camera.main.ScreenToWorldPoint(UnityEngine.Input.mousePosition).x, UnityEngine.Camera.main.ScreenToWorldPoint(UnityEngine.Input.mousePosition).y);

                                if (MadMath.DistBetweenDots(aux_otherPos, aux_mousePos) < thisColliderRadius)
                                {
                                    DisconnectPN(_pSelected, auxo);
                                    disconnect = true;
                                    break;
                                }
                            }
                        }

                        if (!disconnect)//não foi post no meio do nada?, entao nao faz nada
                        {
                            _pSelected = null;
                        }
                    }
                    else
                    {
                        foreach (UnityEngine.GameObject auxo in _mapGO)
                        {
                            if (auxo)
                            {
                                float thisColliderRadius = auxo.GetComponent<UnityEngine.SpriteRenderer>().sprite.bounds.size.x * auxo.transform.localScale.x / 2;
                                UnityEngine.Vector3 aux_otherPos = auxo.transform.position;
                                UnityEngine.Vector3 aux_mousePos = new UnityEngine.Vector3(UnityEngine.Camera.main.ScreenToWorldPoint(UnityEngine.Input.mousePosition).x, UnityEngine.Camera.main.ScreenToWorldPoint(UnityEngine.Input.mousePosition).y);

                                if (MadMath.DistBetweenDots(aux_otherPos, aux_mousePos) < thisColliderRadius)
                                {
                                    _pSelected = auxo;
                                    break;
                                }
                            }
                        }

                    }

                    break;
            }
        }

        // Keys are read after the click, so a click in the same frame still uses the old mode.
        // Unlike ChangeOption and ChangeOption2, setting the mode here leaves _pSelected as it
        // was.
        if (UnityEngine.Input.GetKeyDown("1") || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Keypad1))
        {
            _option = EditOption.ADDING;
        }
        else if (UnityEngine.Input.GetKeyDown("2") || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Keypad2))
        {
            _option = EditOption.REMOVING;
        }
        else if (UnityEngine.Input.GetKeyDown("3") || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Keypad3))
        {
            _option = EditOption.CONNECTING;
        }
        else if (UnityEngine.Input.GetKeyDown("4") || UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Keypad4))
        {
            _option = EditOption.DISCONNECTING;
        }

        //mostra no "map" Test --------------------------------------------------------------------------------//
        for (int i = 0; i < _count; i++)
        {
            // Only the first _count entries are read, because slots past that index are null.
            PositionNode aux_pn = _mapGO[i].GetComponent<PositionNode_script>().positionNode;
            // Walks neighbours until the first null; every link is drawn once from each of its two
            // ends.
            for (int j = 0; aux_pn.GetNode(j) != null; j++)
            {
                UnityEngine.Debug.DrawLine(aux_pn.position, aux_pn.GetNode(j).position, UnityEngine.Color.black);
            }
        }
        //--------------------------------------------------------------------------------------------------------//
    }

}

namespace DradeTra
{
    /// <summary>
    /// ChangeOption and ChangeOption2 rely on this order.
    /// </summary>
    internal enum EditOption { ADDING, REMOVING, CONNECTING, DISCONNECTING };
}
