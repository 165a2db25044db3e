/*
 * Keeps a back/forward history of states, like a browser. The top of backStack is the current
 * state. Adding a state clears the forward history, pushes the state and applies it. Going back
 * moves the top state to forwardStack, unapplies it and returns the new top. Going forward moves a
 * state back and applies it again.
 */
using System.Collections.Generic;
using System;

namespace Telerik.Data.Dsl
{
    public class StateManager<T>
    {
        private Action<T> applyStateHandler;
        private Action<T> unapplyStateHandler;
        private Stack<T> backStack = new Stack<T>();
        private Stack<T> forwardStack = new Stack<T>();

        public StateManager(Action<T> applyStateHandler, Action<T> unapplyStateHandler)
        {
            if (applyStateHandler == null)
            {
                throw new ArgumentNullException("applyStateHandler");
            }
            if (unapplyStateHandler == null)
            {
                throw new ArgumentNullException("unapplyStateHandler");
            }
            this.applyStateHandler = applyStateHandler;
            this.unapplyStateHandler = unapplyStateHandler;
        }

        public T CurrentItem
        {
            get
            {
                T item = default(T);
                if (backStack.Count > 0)
                {
                    item = backStack.Peek();
                }

                return item;
            }
        }

        public int ItemCount
        { 
            get 
            { 
                return backStack.Count; 
            } 
        }

        public void AddNewState(T state)
        {
            // For a value type T this check never fires.
            if (state == null)
            {
                throw new ArgumentNullException("state");
            }

            // A new state discards any redo history.
            forwardStack.Clear();
            backStack.Push(state);
            applyStateHandler(state);
        }

        public bool CanGoToNextState()
        {
            return forwardStack.Count > 0;
        }

        public bool CanGoToPreviousState()
        {
            // Needs at least two states, so the first state is never popped and CurrentItem stays
            // defined after going back.
            return backStack.Count > 1;
        }

        public T GoToNextState()
        {
            if (CanGoToNextState() == false)
            {
                // With nothing to redo, it returns default(T) and changes nothing.
                return default(T);
            }

            T state = forwardStack.Pop();            
            backStack.Push(state);

            applyStateHandler(state);

            return state;
        }

        public T GoToPreviousState()
        {
            if (CanGoToPreviousState() == false)
            {
                return default(T);
            }

            T state = backStack.Pop();
            forwardStack.Push(state);

            T previousState = backStack.Peek();
            
            // Only the state being left is unapplied; the new current state is not applied again.
            // For example, after adding A and then B, going back unapplies B, returns A and leaves
            // B ready to go forward.
            unapplyStateHandler(state);

            return previousState;
        }
    }
}
