/*
 * A fixed pair of comparable values, a child and a parent, ordered by child and then by parent
 * when the children tie.
 */
using System;
using System.Collections.Generic;

namespace PrineMex.AD
{
    public class Relation<T>
    : IComparable
    where T : IComparable {
        readonly T child;
        readonly T parent;

        /// <summary>
        /// Key becomes the child and Value becomes the parent.
        /// </summary>
        public Relation(KeyValuePair<T, T> kvp) {
            this.child = kvp.Key;
            this.parent = kvp.Value;
        }

        public Relation(T child, T parent) {
            this.child = child;
            this.parent = parent;
        }

        public T Child {
            get {
                return this.child;
            }
        }

        public T Parent 
        {
            get 
            {
                return parent;
            }
        }

        public int CompareTo(object o) {
            // The argument must be a Relation<T>, or the cast throws. For example, (1, 5) against
            // (1, 3) ties on child, so the result comes from comparing 5 with 3 and is positive.
            Relation<T> relation = (Relation<T>)o;
            int comparison = this.Child.CompareTo(relation.Child);
            if (comparison == 0) {
                comparison = this.Parent.CompareTo(relation.Parent);
            }
            return comparison;
        }

        public override string ToString() {
            return $"{this.Child} - {this.Parent}";
        }
    }
}
