/*
 * Stores pairs of values in two mirrored sorted maps so that lookups work from either end of a
 * pair. Add and Remove take (first, last), and their Relation overloads pass Child as first and
 * Parent as last. parentToChildDictionary maps each first to its lasts, and
 * childToParentDictionary maps each last to its firsts. Each method that changes the maps keeps
 * both in step, which is why Contains can read only the first map.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.AD
{
    public class RelationCache<T>
    where T : IComparable {

        /// <summary>
        /// The inner SortedList&lt;T, T&gt; instances act as sorted sets, since each value equals
        /// its key.
        /// </summary>
        readonly SortedList<T, SortedList<T, T>> parentToChildDictionary = new SortedList<T, SortedList<T, T>>();
        readonly SortedList<T, SortedList<T, T>> childToParentDictionary = new SortedList<T, SortedList<T, T>>();

        public RelationCache() {
        }

        /// <param name="id">The parent or child id</param>
        public IEnumerable<Relation<T>> GetRelations(T id) {
            // Entries from the first map become relations with tid as child, and entries from the
            // second map become relations with tid as parent. An id paired with itself therefore
            // yields two equal relations, and an unknown id gives an empty list.
            T tid = id;
            List<Relation<T>> relations = new List<Relation<T>>();
            if (this.parentToChildDictionary.ContainsKey(tid)) {
                relations.AddRange(this.parentToChildDictionary[tid].Select(e => new Relation<T>(tid, e.Key)));
            }
            if (this.childToParentDictionary.ContainsKey(tid)) {
                relations.AddRange(this.childToParentDictionary[tid].Select(e => new Relation<T>(e.Key, tid)));
            }
            return relations;
        }

        public void Add(Relation<T> relation) {
            this.Add(relation.Child, relation.Parent);
        }

        public void Add(T first, T last) {
            // Duplicate pairs are skipped, so adding (a, b) twice stores it once.
            if(!this.parentToChildDictionary.ContainsKey(first)) {
                this.parentToChildDictionary.Add(first, new SortedList<T, T>() { { last, last } });
            } else if(!this.parentToChildDictionary[first].ContainsKey(last)) {
                this.parentToChildDictionary[first].Add(last, last);
            }

            if (!this.childToParentDictionary.ContainsKey(last)) {
                this.childToParentDictionary.Add(last, new SortedList<T, T>() { { first, first } });
            } else if (!this.childToParentDictionary[last].ContainsKey(first)) {
                this.childToParentDictionary[last].Add(first, first);
            }
        }

        public void Remove(Relation<T> relation) {
            this.Remove(relation.Child, relation.Parent);
        }

        /// <summary>
        /// Inner lists stay in place even when they become empty, so an id can remain a key with no
        /// pairs.
        /// </summary>
        public void Remove(T first, T last) {
            if (this.parentToChildDictionary.ContainsKey(first) && this.parentToChildDictionary[first].ContainsKey(last)) {
                this.parentToChildDictionary[first].Remove(last);
            }
            if (this.childToParentDictionary.ContainsKey(last) && this.childToParentDictionary[last].ContainsKey(first)) {
                this.childToParentDictionary[last].Remove(first);
            }
        }

        public void RemoveAll(T id) {
            // For each pair where id is first, id is removed from the mirrored list of that last
            // before id's own list is dropped. The second block does the same for pairs where id
            // is last.
            if(this.parentToChildDictionary.TryGetValue(id, out SortedList<T, T> list)) {
                // Remove the link on the other side of the relation
                foreach(T child in list.Keys.ToList()) {
                    if(this.childToParentDictionary.TryGetValue(child, out SortedList<T, T> childList)) {
                        childList.Remove(id);
                    }
                }
                this.parentToChildDictionary.Remove(id);
            }
            if (this.childToParentDictionary.TryGetValue(id, out SortedList<T, T> parentList)) {
                // Remove the link on the other side of the relation
                foreach (T parent in parentList.Keys.ToList()) {
                    if (this.parentToChildDictionary.TryGetValue(parent, out SortedList<T, T> parentChildList)) {
                        parentChildList.Remove(id);
                    }
                }
                this.childToParentDictionary.Remove(id);
            }
        }

        public bool Contains(Relation<T> relation) {
            return this.Contains(relation.Child, relation.Parent);
        }

        public bool Contains(T first, T last) {
            return this.parentToChildDictionary.ContainsKey(first) && this.parentToChildDictionary[first].ContainsKey(last);
        }

    }
}
