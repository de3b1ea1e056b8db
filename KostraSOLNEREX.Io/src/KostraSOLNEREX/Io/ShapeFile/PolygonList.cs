/*
 * A typed CollectionBase list of Polygon. Add stores the insertion position in the polygon's
 * Index. AddRange and Assign feed other collections through that same Add. The string indexer
 * finds an entry by comparing upper-cased ToString results. A list created with a Map remembers it
 * as owner.
 */
using System;
using System.Collections;

namespace KostraSOLNEREX.Io.ShapeFile
{
    public class PolygonList : CollectionBase
    {
        public Polygon this[int index]
        {
            // Setting through the indexer replaces the entry without touching its Index.
            get { return (Polygon)List[index]; }
            set { List[index] = value; }
        }

        public Polygon this[string AName]
        {
            get
            {
                return GetByName(AName);
            }
        }
        /// <summary>
        /// Index records the position at insertion time.
        /// </summary>
        public int Add(Polygon value)
        {
            int result = List.Add(value);
            value.Index = result;
            return result;
        }

        public void AddRange(ICollection c)
        {
            IEnumerator enumerator = c.GetEnumerator();
            while (enumerator.MoveNext())
            {
                // An item that is not a Polygon becomes null, and Add then throws when it sets
                // Index.
                this.Add(enumerator.Current as Polygon);
            }
        }

        public void RemoveRange(int index, int count)
        {
            // Removing at the same index repeatedly works because the following items shift down.
            // Example: index 2 with count 3 removes the items originally at positions 2, 3 and 4.
            for (int i = 0; i < count; i++)
            {
                this.List.RemoveAt(index);
            }
        }

        /// <summary>
        /// CollectionBase calls this before the items are removed, so every polygon is still
        /// reachable for its Dispose call.
        /// </summary>
        protected override void OnClear()
        {
            Polygon p;
            for (int i = 0; i < this.Count; i++)
            {
                p = (List[i] as Polygon);
                p.Dispose();
            }
        }

        public void Assign(PolygonList Value)
        {
            // If Value is this same list, Clear empties it first, so nothing is added back.
            Clear();
            AddRange(Value);
        }

        private Polygon GetByName(string AName)
        {
            Polygon r = null;

            // A null name throws here. The first entry whose upper-cased ToString equals the
            // upper-cased name is returned; if none matches, the result is null.
            string s = AName.ToUpper();
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].ToString().ToUpper() == s)
                {
                    r = this[i];
                    break;
                }
            }
            return r;
        }

        public PolygonList(Map MapSeries)
        {
            this.owner = MapSeries;
        }

        public PolygonList()
        {
        }

        protected Map owner = null;
    }
}
