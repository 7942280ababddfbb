/*
 * Wraps CollectionBase's untyped list as a typed IList<Miracle> and raises custom events when the
 * list is edited. Add, the three Addrange overloads and Insert store each item and then raise the
 * add events themselves. The indexer setter raises the change event. Remove and the IList<Miracle>
 * RemoveAt go through the OnRemoveComplete override, which raises the three remove events. Clear
 * raises only the clear event, from OnClear. HandEventsTo moves every subscriber to another
 * instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace PrineLin.ConfigClass
{
    [Serializable]
    public class MiracleList<Miracle> : CollectionBase, IList<Miracle>
    {
        public MiracleList() { }
        public MiracleList(int _capacity)
        {
            // Capacity only presizes the base list, and Count stays 0. A negative value makes its
            // setter throw ArgumentOutOfRangeException.
            this.Capacity = _capacity;
        }

        //重写ItemAdd
        #region ItemAdd 重写
        public delegate void ItemAddEventHandler(Miracle item);
        //定义一个ItemAdd事件
        public event ItemAddEventHandler eventItemAdd;



        //定义一个Changed事件
        public delegate void ItemChangedEventHandler(int index);
        /// <summary>
        /// Carries only the index of the replaced slot; handlers read the new value back through
        /// the indexer.
        /// </summary>
        public event ItemChangedEventHandler eventItemChanged;
        #endregion

        //关联自定义change事件
        #region Add与Remove写在一起 重写
        public delegate void ItemAddOrRemoveEventHandler();
        /// <summary>
        /// Raised once per stored or removed item, so Addrange with three items raises it three
        /// times.
        /// </summary>
        public event ItemAddOrRemoveEventHandler eventItemAddOrRemove;
        #endregion

        //关联自定义change事件
        #region Remove 重写
        public delegate void ItemRemoveEventHandler();
        //定义一个RemoveItem事件
        public event ItemRemoveEventHandler eventItemRemove;
        #endregion
        #region RemoveAt 重写
        /// <summary>
        /// obj is the removed item exactly as stored, passed untyped.
        /// </summary>
        public delegate void ItemRemoveAtEventHandler(int index, object obj);
        //定义一个ItemRemoveAt事件
        public event ItemRemoveAtEventHandler eventItemRemoveAt;
        #endregion
        #region Clear 重写
        public delegate void ItemsClearEventHandler();
        public event ItemsClearEventHandler eventItemsClear;
        #endregion
        /// <summary>
        /// Moves every handler of this list's events to the other list, which raises them from then
        /// on; an owner that replaces its list keeps its handlers this way.
        /// </summary>
        public void HandEventsTo(MiracleList<Miracle> other)
        {
            // With other being this, each handler would be added a second time and then all would
            // be cleared, so the call is skipped.
            if (other == this) return;
            // Handlers already on the other list stay, and they run before the moved ones.
            other.eventItemAdd += eventItemAdd;
            other.eventItemChanged += eventItemChanged;
            other.eventItemAddOrRemove += eventItemAddOrRemove;
            other.eventItemRemove += eventItemRemove;
            other.eventItemRemoveAt += eventItemRemoveAt;
            other.eventItemsClear += eventItemsClear;
            // Clearing afterwards stops this list from raising events to the same subscribers as
            // well.
            eventItemAdd = null;
            eventItemChanged = null;
            eventItemAddOrRemove = null;
            eventItemRemove = null;
            eventItemRemoveAt = null;
            eventItemsClear = null;
        }
        #region 接口 IList<Miracle> 以下方法的实现
        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        public Miracle this[int index]
        {
            get
            {
                return (Miracle)List[index];
            }
            set
            {
                // An index outside 0..Count-1 throws here, so no change event fires for it.
                List[index] = value;
                if (eventItemChanged != null)
                    eventItemChanged(index);//进行对自定义的Changed事件进行富里
            }
        }

        int ICollection<Miracle>.Count => ICollection_Count;

        /// <summary>
        /// Gives the same value as the base Count, under a name the explicit
        /// ICollection&lt;Miracle&gt;.Count can forward to.
        /// </summary>
        public int ICollection_Count => List.Count;

        public void CopyTo(Miracle[] array, int arrayIndex)
        {
            List.CopyTo(array, arrayIndex);
        }

        public void Add(Miracle item)
        {
            // The events fire after the item is stored, so handlers already see it in Count and in
            // the list.
            List.Add(item);
            if (eventItemAdd != null)
                eventItemAdd(item);//进行对自定义的ItemAdd事件进行富里
            if (eventItemAddOrRemove != null)
                eventItemAddOrRemove();
        }

        public void Addrange(Miracle[] item)
        {
            // Each element is stored and announced before the next one. An empty array raises
            // nothing.
            foreach (var element in item)
            {
                List.Add(element);
                if (eventItemAdd != null)
                    eventItemAdd(element);//进行对自定义的ItemAdd事件进行富里
                if (eventItemAddOrRemove != null)
                    eventItemAddOrRemove();
            }
        }
        public void Addrange(List<Miracle> item)
        {
            foreach (var element in item)
            {
                List.Add(element);
                if (eventItemAdd != null)
                    eventItemAdd(element);//进行对自定义的ItemAdd事件进行富里
                if (eventItemAddOrRemove != null)
                    eventItemAddOrRemove();
            }
        }
        public void Addrange(MiracleList<Miracle> item)
        {
            foreach (Miracle element in item)
            {
                List.Add(element);
                if (eventItemAdd != null)
                    eventItemAdd(element);//进行对自定义的ItemAdd事件进行富里
                if (eventItemAddOrRemove != null)
                    eventItemAddOrRemove();
            }
        }

        public void Insert(int index, Miracle item)
        {
            List.Insert(index, item);
            // Insert announces the item as an add, but the handler gets no index.
            if (eventItemAdd != null)
                eventItemAdd(item);//进行对自定义的ItemAdd事件进行富里
            if (eventItemAddOrRemove != null)
                eventItemAddOrRemove();
        }

        protected override void OnClear()
        {
            // CollectionBase.Clear calls OnClear before emptying the list, so clear handlers still
            // see the old items, and no remove events fire for them.
            base.OnClear();
            if (eventItemsClear != null) eventItemsClear();
        }

        public bool Remove(Miracle item)
        {
            // The non-generic IList.Remove throws for a missing item; for one in the list it runs
            // OnRemoveComplete, which raises the remove events.
            if (!List.Contains(item))
                return false;
            List.Remove(item);
            return true;
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            // The base list calls this after each removal made through it, passing the index the
            // item had and the item itself.
            base.OnRemoveComplete(index, value);
            if (eventItemAddOrRemove != null)
                eventItemAddOrRemove();
            if (eventItemRemove != null)
                eventItemRemove();
            if (eventItemRemoveAt != null)//添加对eventItemRemoveAt事件进行富里
                eventItemRemoveAt(index, value);
        }

        void ICollection<Miracle>.Clear()
        {
            ICollection_Clear();
        }

        private void ICollection_Clear()
        {
            Clear();
        }

        void IList<Miracle>.RemoveAt(int index)
        {
            // Goes through the base list, so OnRemoveComplete raises the remove events; an index
            // out of range throws first.
            List.RemoveAt(index);
        }

        public bool Contains(Miracle item)
        {
            return List.Contains(item);
        }

        public int IndexOf(Miracle item)
        {
            return List.IndexOf(item);
        }

        IEnumerator<Miracle> IEnumerable<Miracle>.GetEnumerator()
        {
            return IEnumerable_GetEnumerator();
        }

        public IEnumerator<Miracle> IEnumerable_GetEnumerator()
        {
            // A lazy iterator that casts each stored item only when MoveNext reaches it.
            foreach (Miracle item in List)
                yield return item;
        }

        #endregion
    }

}
