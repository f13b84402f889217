/*
 * Represents a 2D point with a growable list of neighbour nodes, and keeps that list two-way.
 * AddNode and RemoveNode repeat each change on the other node. The repeated call stops because the
 * link already exists or is already gone. Duplicates are judged by position when adding but by
 * instance when removing.
 */
namespace DradeTra
{
    public sealed class PositionNode
    {
        //ATRIBUTOS
        #region
        protected UnityEngine.Vector2 _pos;

        /// <summary>
        /// Number of neighbours in use, held at the front of _nodes.
        /// </summary>
        protected int _count;

        /// <summary>
        /// When is necessary has more space, this value indicates the size to create 
        /// </summary>
        protected int _resizeValue;

        private PositionNode[] _nodes;
        #endregion

        //CONSTRUCTOR
        #region
        public PositionNode()
        {
            _pos = new UnityEngine.Vector2(0, 0);
            _count = 0;
            _nodes = new PositionNode[2];
            _resizeValue = 2;
        }

        public PositionNode(float x, float y)
        {
            _pos = new UnityEngine.Vector2(x, y);
            _count = 0;
            _nodes = new PositionNode[2];
            _resizeValue = 2;
        }

        /// <summary>
        /// Takes nodes as storage with _count at 0, so its entries are invisible to GetNode and
        /// count, and AddNode overwrites them from slot 0.
        /// </summary>
        public PositionNode(float x, float y, PositionNode[] nodes)
        {
            _pos = new UnityEngine.Vector2(x, y);
            _count = 0;
            _nodes = nodes;
            _resizeValue = 2;
        }
        #endregion

        //PROPRIEDADES
        #region
        public UnityEngine.Vector2 position
        {
            get { return _pos; }
            set { _pos = value; }
        }

        public int resizeValue
        {
            get { return _resizeValue; }
            set
            {
                if (value <= 0)
                {
                    value = 1;
                }
                _resizeValue = value;
            }
        }

        public int count
        {
            get { return _count; }
        }
        #endregion

        //METODOS ESTATICOS
        #region
        public static bool IsEqual(PositionNode n1, PositionNode n2)
        {

            // Compares both coordinates exactly, so two separate nodes at the same point count as
            // equal; both arguments must be non-null.
            if ((n1.position.x == n2.position.x) && (n1.position.y == n2.position.y))
            {
                return true;
            }

            return false;
        }
        #endregion

        //METODOS
        #region
        public bool AddNode(PositionNode n)
        {

            // Rejects n if a neighbour already has its position; this is also what ends the mutual
            // call below.
            for (int i = 0; i < _count; i++)
            {
                if (IsEqual(_nodes[i], n))
                {
                    return false;
                }
            }

            if (_nodes.Length > _count)
            {
                _nodes[_count] = n;
                _count++;
            }
            else
            {
                PositionNode[] aux_array = _nodes;

                _nodes = new PositionNode[_nodes.Length + _resizeValue];

                for (int i = 0; i < aux_array.Length; i++)
                {
                    _nodes[i] = aux_array[i];
                }
                _nodes[_count] = n;
                _count++;
            }

            // Links back from n: n adds this node and calls AddNode on this node again, which
            // returns false at the check above. A node added to itself is stored once.
            n.AddNode(this);

            return true;
        }

        public bool RemoveNode(PositionNode node)
        {
            int find = -1;

            for (int i = 0; i < _count; i++)
            {
                // Equals is not overridden, so only the same instance matches.
                if (node.Equals(_nodes[i]))
                {
                    find = i;
                    break;
                }
            }

            if (find >= 0)
            {
                PositionNode[] aux_array = _nodes;
                _nodes = new PositionNode[_nodes.Length];

                _count--;

                for (int i = 0; i < _count; i++)
                {
                    if (i >= find)
                    {
                        _nodes[i] = aux_array[i + 1];
                    }
                    else
                    {
                        _nodes[i] = aux_array[i];
                    }
                }

                // Unlinks this node from the other side; that call finds nothing, returns false
                // and ends the recursion.
                aux_array[find].RemoveNode(this);

                return true;
            }

            return false;
        }

        public void SelfRemoveFromAll()
        {
            // foreach walks the array taken at the start, so RemoveNode replacing _nodes does not
            // disturb the loop; null spare slots are skipped.
            foreach (PositionNode aux_node in _nodes)
            {
                if (aux_node != null)
                {
                    RemoveNode(aux_node);
                }
            }
        }

        public PositionNode GetNode(int index)
        {

            // Returns null for any index at or past count, which FindClosestNode relies on to end
            // its scan.
            if (index < _count)
            {
                return _nodes[index];
            }

            return null;
        }

        public PositionNode[] GetAllNodes()
        {
            return _nodes;
        }
        #endregion
    }
}
