/*
 * A List that compares with another List of the same element type: the shorter list orders first,
 * and lists of equal length order by their first differing element.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VnaApplication.Model.VnaStateTypes
{
    public class ComparableList<T> : List<T>, IComparable
    {
        
        public ComparableList(IEnumerable<T> value) :base(value)
        {
        }

        public int CompareTo(object obj)
        {
            // Elements must implement IComparable, since each is cast to it; an argument that is
            // not a List<T> throws ArgumentException.
            if (obj is List<T>)
            {
                List<T> objList = (obj as List<T>);
                if (objList.Count != this.Count)
                    return this.Count.CompareTo(objList.Count);
                else
                {
                    for (int i = 0; i < Count; i++)
                    {
                        int res = ((IComparable)this[i]).CompareTo(objList[i]);
                        if (res != 0)
                            return res;
                    }
                    return 0;
                }
            }
            else
                throw new ArgumentException(string.Format("obj({0}) is not  equal to {1}", obj.GetType().Name, this.GetType().Name));
        }
    }
}
