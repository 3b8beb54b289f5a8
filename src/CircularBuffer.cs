/*
 * Fixed-capacity buffer backed by a List, where Add drops the oldest element once the buffer is
 * full. FIFO mode enumerates and indexes oldest first. LIFO mode reverses both: index 0 is the
 * newest, and enumeration uses one reusable enumerator over the same list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CircularBuffer<T> : IEnumerable<T> {

    public enum TYPE {
        FIFO = 0,
        LIFO,
        NUM_TYPES
    };

    private List<T> m_elements = null;
    private TYPE m_type;
    /// <summary>
    /// A single instance is shared by every LIFO enumeration and rewound on each GetEnumerator
    /// call.
    /// </summary>
    private CircularBufferLIFOEnumerator<T> m_lifoEnumerator = null;
    private int m_capacity = 0;

    public CircularBuffer(int capacity, TYPE type = TYPE.FIFO) {

        m_capacity = capacity;
        m_elements = new List<T>(capacity);
        m_type = type;

        if (m_type == TYPE.LIFO) {
            m_lifoEnumerator = new CircularBufferLIFOEnumerator<T>(m_elements);
        }
    }

    IEnumerator IEnumerable.GetEnumerator() {
        if (m_type == TYPE.LIFO) {
            m_lifoEnumerator.Reset();
            return m_lifoEnumerator;
        }

        return m_elements.GetEnumerator();
    }

    public int Count {
        get { return m_elements.Count; }
    }

    public bool Full {
        get { return m_elements.Count == m_capacity; }
    }

    public T this[int index] {

        get {

            // Out-of-range indexes return default(T) rather than throwing.
            if (index < 0 || index >= m_elements.Count) {
                return default(T);
            }

            // Example: LIFO with 5 elements maps index 0 to list position 4, the newest.
            int actualIndex = m_type == TYPE.LIFO ? m_elements.Count - 1 - index : index;
            return m_elements[actualIndex];
        }
    }

    public void Add(T element) {

        if (m_elements.Count == m_capacity) {
            // Remove searches from the front, so the element removed is at index 0, the oldest.
            m_elements.Remove(m_elements[0]);
        }

        m_elements.Add(element);
    }

    public void Clear() {
        m_elements.Clear();
    }

    public IEnumerator<T> GetEnumerator() {

        if (m_type == TYPE.LIFO) {
            m_lifoEnumerator.Reset();
            return m_lifoEnumerator;
        }

        return m_elements.GetEnumerator();

    }
}

public class CircularBufferLIFOEnumerator<T> : IEnumerator<T> {

    private List<T> m_elements = null;
    private int m_position = 0;

    public CircularBufferLIFOEnumerator(List<T> elements) {
        m_elements = elements;
        // Position starts one past the end because MoveNext decrements before the first Current is
        // read.
        m_position = elements.Count;
    }

    public void Reset() {
        m_position = m_elements.Count;
    }

    public bool MoveNext() {

        // Example: with 3 elements, positions visited are 2, 1, 0; reaching -1 ends the loop.
        --m_position;

        if (m_position >= 0) {
            return true;
        }

        return false;

    }

    #pragma warning disable 109
    public T Current {
        get { return m_elements[m_position]; }
    }
    #pragma warning restore 109

    object IEnumerator.Current {
        get { return m_elements[m_position]; }
    }

    public void Dispose() {

    }

}
