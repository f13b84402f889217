/*
 * Keeps a graph of PositionNode objects in a growable array and can find, add and remove nodes,
 * find the node nearest a point, and write or read the graph as text. A node's position in the
 * array is its index. SaveMap turns each neighbour reference into such an index. LoadMap and
 * LoadMapFromText turn indices back into links, but only once every position in the text has been
 * read. Loading appends to the nodes already held, so indices in the text are shifted by the
 * earlier count.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime;
using ELTADOR_MadMath;
using ZalsaVio;
namespace DradeTra
{
    public sealed class PathMap
    {

        /// <summary>
        /// Only the first _count slots hold nodes; the slots after them are spare room that AddNode
        /// fills before it grows the array.
        /// </summary>
        private PositionNode[] _map;
        private int _count;
        /// <summary>
        /// Number of slots added each time AddNode finds the array full; the resizeValue setter
        /// keeps it at 1 or more.
        /// </summary>
        private int _resizeValue;

        public static string fileExtension
        {
            get { return ".txt"; }
        }

        #region CONSTRUCTOR

        /// <summary>
        /// Starts empty with one slot, so the first AddNode fills that slot and the second grows
        /// the array to three slots.
        /// </summary>
        public PathMap()
        {
            _count = 0;
            _resizeValue = 2;
            _map = new PositionNode[1];
        }

        /// <summary>
        /// The given array becomes the storage itself, not a copy; count must not exceed its
        /// length, and the nodes keep whatever neighbour links they already have.
        /// </summary>
        public PathMap(PositionNode[] allNodes, int count)
        {
            _count = count;
            _resizeValue = 2;
            _map = allNodes;
        }
        #endregion

        #region PROPERTIES

        public int resizeValue
        {
            get { return _resizeValue; }
            // Zero or less becomes 1, so a full array always grows by at least one slot.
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

        #region METODOS
        /// <summary>
        /// Returns the storage array itself; its length can exceed count, and once AddNode grows it
        /// or RemoveNode rebuilds it, an array fetched earlier is no longer the one in use.
        /// </summary>
        public PositionNode[] GetAllNodes()
        {
            return _map;
        }

        /// <summary>
        /// Procura em todos os nodes do mapa o mais proximo de myX,myY
        /// </summary>
        public PositionNode FindMyNodeInAllNodes(float myX, float myY)
        {
            // Returns null when slot 0 is empty, as in a new or fully emptied map. Otherwise it
            // scans the first _count nodes and keeps the index with the smallest distance from
            // MadMath.DistBetweenDots. The test is strict, so on a tie the lower index wins.
            if (_map[0] != null)
            {
                float dist = MadMath.DistBetweenDots(_map[0].position, new UnityEngine.Vector2(myX, myY));
                int save = 0;
                for (int i = 0; i < _count; i++)
                {
                    if (dist > MadMath.DistBetweenDots(_map[i].position, new UnityEngine.Vector2(myX, myY)))
                    {
                        dist = MadMath.DistBetweenDots(_map[i].position, new UnityEngine.Vector2(myX, myY));
                        save = i;
                    }
                }
                return _map[save];
            }

            return null;
        }

        /// <summary>
        ///Find the Node that is closest to targetX, targetY
        /// </summary>
        public PositionNode FindClosestNode(float targetX, float targetY, PositionNode currentNode)
        {
            // indexCurrent starts at -1 because the loop increments it before use; the result
            // defaults to neighbour 0, whose distance seeds dist.
            int indexCurrent = -1;
            int indexToSave = 0;

            // Only currentNode's neighbours are searched, not currentNode itself; with no
            // neighbours GetNode(0) is null and the method returns null.
            if (currentNode.GetNode(0) != null)
            {
                float dist = MadMath.DistBetweenDots(currentNode.GetNode(0).position, new UnityEngine.Vector2(targetX, targetY));

                // Ends when GetNode returns null, which happens once indexCurrent reaches
                // currentNode.count. A neighbour replaces the saved one only if strictly closer,
                // so with distances 5, 1, 1 the result is neighbour 1.
                do
                {
                    indexCurrent++;

                    if (currentNode.GetNode(indexCurrent) == null)
                    {
                        break;
                    }
                    else if (dist > MadMath.DistBetweenDots(currentNode.GetNode(indexCurrent).position, new UnityEngine.Vector2(targetX, targetY)))
                    {
                        dist = MadMath.DistBetweenDots(currentNode.GetNode(indexCurrent).position, new UnityEngine.Vector2(targetX, targetY));
                        indexToSave = indexCurrent;
                    }
                }
                while (true);

                return currentNode.GetNode(indexToSave);
            }

            return null;
        }

        /// <summary>
        /// Appends n with no duplicate or null check and never returns false. When the array is
        /// full it is copied into one resizeValue slots longer: length 1, count 1 and resizeValue 2
        /// give length 3. The neighbour links of n are left unchanged.
        /// </summary>
        public bool AddNode(PositionNode n)
        {

            if (_map.Length > _count)
            {
                _map[_count] = n;
                _count++;
            }
            else
            {
                PositionNode[] aux_array = _map;

                _map = new PositionNode[_map.Length + _resizeValue];

                for (int i = 0; i < aux_array.Length; i++)
                {
                    _map[i] = aux_array[i];
                }

                _map[_count] = n;
                _count++;
            }

            return true;
        }

        /// <summary>
        /// Copies into a new array of the same length with later nodes shifted down one, so index 1
        /// of 3 leaves the old nodes 0 and 2 at slots 0 and 1. Only the map's list changes, because
        /// the removed node's neighbour links stay. Returns false when index is not below count.
        /// </summary>
        public bool RemoveNode(int index)
        {

            if (index < _count)
            {
                PositionNode[] aux_array = _map;

                _map = new PositionNode[_map.Length];

                _count--;

                for (int i = 0; i < _count; i++)
                {
                    if (i >= index)
                    {
                        _map[i] = aux_array[i + 1];
                    }
                    else
                    {
                        _map[i] = aux_array[i];
                    }
                }
                return true;
            }

            return false;
        }

        public bool SaveMap(string fileName)
        {
            if (fileName != null && fileName.Length >= 1)
            {
                // Neighbours are matched to map nodes with Equals, which PositionNode does not
                // override, so only the same instance counts, not a node at an equal position.
                int[][] save = new int[count][];
                int i;

                for (i = 0; i < count; i++)
                {
                    save[i] = new int[_map[i].count];

                    for (int j = 0; j < _map[i].count; j++)
                    {
                        save[i][j] = -1;
                        for (int k = 0; k < count; k++)
                        {
                            // Skipping k == i means a node is never recorded as its own neighbour;
                            // if no match is found, the slot keeps -1 and is left out of the file.
                            if (k != i)
                            {
                                if (_map[i].GetNode(j).Equals(_map[k]))
                                {
                                    save[i][j] = k;
                                    break;
                                }
                            }
                        }
                    }
                }

                // Overwrites any existing file. The header string already ends in a line break, so
                // a blank line follows it.
                StreamWriter writer = new StreamWriter(fileName + fileExtension, false);
                writer.WriteLine("#PathMap version 0.1\r\n" + "");

                // Each node becomes a block: its quoted index, then its position, then a list of
                // quoted id lines. This is the format the line parser in LoadMap reads.
                for (int j = 0; j < count; j++)
                {
                    writer.WriteLine('\"' + "" + j + '\"' + " : {");
                    // Writes the bracketed form, for example "(1.5, -2)", with every digit needed to read
                    // the same floats back and a dot as the decimal separator; LoadMap parses it back.
                    writer.WriteLine("\t" + '\"' + "position" + '\"' + " : (" + _map[j].position.x.ToString("R", CultureInfo.InvariantCulture) + ", " + _map[j].position.y.ToString("R", CultureInfo.InvariantCulture) + "),");

                    writer.WriteLine("\t" + '\"' + "nodes" + '\"' + " : [");

                    // last is the final slot holding a real index, or -1 if there is none. This
                    // way a comma follows each written id except the last one, even when unmatched
                    // slots sit at the end.
                    int last = Array.FindLastIndex(save[j], id => id >= 0);
                    for (int k = 0; k < _map[j].count; k++)
                    {
                        if (save[j][k] < 0) continue;
                        writer.Write("\t\t" + '\"' + "id" + '\"' + " : \"" + save[j][k] + '\"');

                        if (k < last)
                        {
                            writer.WriteLine(",");
                        }
                        else
                        {
                            writer.WriteLine();
                        }
                    }
                    writer.WriteLine("\t]");
                    writer.WriteLine("}");
                }
                writer.Close();
                return true;
            }
            return false;
        }

        public bool LoadMap(string fileName)
        {

            if (fileName != null && fileName.Length >= 1)
            {
                // One id list per node block, in text order, so list k holds the neighbour indices
                // of the k-th node loaded.
                Array<Array<int>> save = new Array<Array<int>>();

                // Loaded nodes go after those already in the map, so the file's indices are offset by
                // their count.
                int first = _count;

                using StreamReader reader = new StreamReader(fileName + PathMap.fileExtension);
                // Empty lines and lines starting with # are skipped. A line starting with a quote
                // is a node header and opens a new id list. Any other line with a quote is read by
                // its first quoted key. Lines without quotes, such as braces and brackets, are
                // ignored, and so are keys other than position and id, such as nodes.
                while (!reader.EndOfStream)
                {
                    string text = reader.ReadLine();
                    if (text.Length >= 1)
                    {
                        if (!text.StartsWith("#"))
                        {
                            if (text.StartsWith("\""))
                            {
                                save.Add(new Array<int>());
                            }
                            else if (text.IndexOf("\"") > -1)
                            {
                                // Cuts away the first quoted word. For the line "position" : (1.5,
                                // -2), type becomes position and text is left as : (1.5, -2),
                                int aux_index = text.IndexOf("\"");
                                text = text.Remove(0, aux_index + 1);

                                aux_index = text.IndexOf("\"");
                                string type = text.Substring(0, aux_index);
                                text = text.Remove(0, aux_index + 1);

                                if (type.Equals("position"))
                                {
                                    PositionNode aux_pn = new PositionNode();

                                    // x is read from after ( up to the first comma, and y from
                                    // after that comma up to ), which gives 1.5 and " -2". The
                                    // default number style of float.Parse accepts the leading
                                    // space.
                                    aux_index = text.IndexOf("(");
                                    aux_index += 1;

                                    int size = text.IndexOf(",");
                                    size -= aux_index;

                                    string aux_number = text.Substring(aux_index, size);
                                    // Parsed with the invariant culture, as SaveMap writes a dot
                                    // whatever the system's culture.
                                    float x = float.Parse(aux_number, CultureInfo.InvariantCulture);

                                    aux_index = text.IndexOf(",");
                                    aux_index += 1;

                                    size = text.IndexOf(")");
                                    size -= aux_index;

                                    aux_number = text.Substring(aux_index, size);
                                    float y = float.Parse(aux_number, CultureInfo.InvariantCulture);

                                    aux_pn.position = new UnityEngine.Vector2(x, y);

                                    // Positions are added in text order, so the node of the k-th
                                    // block lands at index first + k, matching list k of save.
                                    AddNode(aux_pn);
                                }
                                else if (type.Equals("id"))
                                {

                                    // The number lies between the first quote after the key and
                                    // the last quote on the line, so the remainder : "3", yields
                                    // 3.
                                    aux_index = text.IndexOf("\"");
                                    aux_index += 1;

                                    int size = text.LastIndexOf("\"");
                                    size -= aux_index;

                                    string aux_number = text.Substring(aux_index, size);
                                    int id = int.Parse(aux_number);

                                    save.Get(save.count - 1).Add(id);
                                }
                            }
                        }
                    }
                }
                reader.Close();

                // Links are made only after every position is read, since an id can name a later
                // node. Each id is shifted by first. PositionNode.AddNode links both ways and
                // rejects a neighbour whose position is already listed, so a pair written from
                // both ends is linked once.
                for (int i = first; i < count; i++)
                {
                    for (int j = 0; j < save.Get(i - first).count; j++)
                    {
                        _map[i].AddNode(_map[first + save.Get(i - first).Get(j)]);
                    }
                }

                return true;
            }
            return false;
        }
        /// <summary>
        /// Writes s into a memory stream and rewinds it to 0 so a reader starts at its first
        /// character. The writer is flushed but not closed, because closing it would also close the
        /// stream.
        /// </summary>
        private Stream GenerateStreamFromString(string s)
        {
            MemoryStream stream = new MemoryStream();
            StreamWriter writer = new StreamWriter(stream);
            writer.Write(s);
            writer.Flush();
            stream.Position = 0;
            return stream;
        }

        /// <summary>
        /// Parses the same format the same way as LoadMap, but reads from a stream over the string
        /// instead of a file, and reuses the parameter to hold each line. Nodes are appended after
        /// the existing ones and linked once every line is read.
        /// </summary>
        public bool LoadMapFromText(string text)
        {
            if (text != null && text.Length >= 1)
            {
                Array<Array<int>> save = new Array<Array<int>>();
                int first = _count;

                StreamReader reader = new StreamReader(GenerateStreamFromString(text));
                while (!reader.EndOfStream)
                {
                    text = reader.ReadLine();
                    if (text.Length >= 1)
                    {
                        if (!text.StartsWith("#"))
                        {
                            if (text.StartsWith("\""))
                            {
                                save.Add(new Array<int>());
                            }
                            else if (text.IndexOf("\"") > -1)
                            {
                                int aux_index = text.IndexOf("\"");
                                text = text.Remove(0, aux_index + 1);

                                aux_index = text.IndexOf("\"");
                                string type = text.Substring(0, aux_index);
                                text = text.Remove(0, aux_index + 1);

                                if (type.Equals("position"))
                                {
                                    PositionNode aux_pn = new PositionNode();

                                    aux_index = text.IndexOf("(");
                                    aux_index += 1;

                                    int size = text.IndexOf(",");
                                    size -= aux_index;

                                    string aux_number = text.Substring(aux_index, size);
                                    float x = float.Parse(aux_number, CultureInfo.InvariantCulture);

                                    aux_index = text.IndexOf(",");
                                    aux_index += 1;

                                    size = text.IndexOf(")");
                                    size -= aux_index;

                                    aux_number = text.Substring(aux_index, size);
                                    float y = float.Parse(aux_number, CultureInfo.InvariantCulture);

                                    aux_pn.position = new UnityEngine.Vector2(x, y);

                                    AddNode(aux_pn);
                                }
                                else if (type.Equals("id"))
                                {

                                    aux_index = text.IndexOf("\"");
                                    aux_index += 1;

                                    int size = text.LastIndexOf("\"");
                                    size -= aux_index;

                                    string aux_number = text.Substring(aux_index, size);
                                    int id = int.Parse(aux_number);

                                    save.Get(save.count - 1).Add(id);
                                }
                            }
                        }
                    }
                }
                reader.Close();

                for (int i = first; i < count; i++)
                {
                    for (int j = 0; j < save.Get(i - first).count; j++)
                    {
                        _map[i].AddNode(_map[first + save.Get(i - first).Get(j)]);
                    }
                }

                return true;
            }

            return false;
        }
        #endregion
    }
}
