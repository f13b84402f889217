/*
 * A growable list: Add writes into a backing array and, when it is full, copies everything into a
 * new array larger by resizeValue slots, while Get reads stored items by position.
 */
using System;

namespace ZalsaVio
{
    public sealed class Array<T>
    {
        T[] _objects;
        int _count;
        int _resizeValue;
        public Array()
        {
            // Starts with one slot, so the first Add needs no copy and the second grows the array
            // to 4 with the default step of 3.
            _objects = new T[1];
            _count = 0;
            _resizeValue = 3;
        }

        public int count { get { return _count; } }
        public int resizeValue { get { return _resizeValue; } set { _resizeValue = value; } }

        public void Add(T obj)
        {   
            if(this._objects.Length > this._count)
            {
                this._objects[this._count] = obj;
                this._count++;
            }
            else
            {
                T[] temp = this._objects;
                this._objects = new T[this._objects.Length + this._resizeValue];

                for (int i=0; i<temp.Length; i++)
                {
                    this._objects[i] = temp[i];
                }

                this._objects[this._count] = obj;
                this._count++;
            }
        }

        public T Get(int index)
        {
            if (index < this._count)
                return this._objects[index];
            // Indexes at or past count return default(T) instead of throwing.
            return default(T);
        }
    }
}
