/*
 * Extension methods for walking WPF element trees upwards and downwards. Going up, GetParentObject
 * picks the parent for one step, and TryFindParent repeats that step until it reaches an ancestor
 * of the wanted type or the root. TryFindFromPoint starts the same climb from whatever element is
 * hit at a point. Going down, GetChildObjects lists one level of children, and FindChildren
 * recurses over it to yield every descendant of the wanted type lazily.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace Evdania.Kostra.Common
{
    /// <summary>
    /// TreeHelper Class for Tree operations 
    /// </summary>
    public static class TreeHelper
    {
        #region Methoden

        /// <summary>
        /// Recursively search up the tree until an object of type T is found.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="child">child.</param>
        /// <returns></returns>
        public static T TryFindParent<T>(this DependencyObject child) where T : DependencyObject
        {
            //get parent item
            DependencyObject parentObject = child.GetParentObject();

            //we've reached the end of the tree
            if (parentObject == null) return default(T);

            //check if the parent matches the type we're looking for
            T parent = parentObject as T;
            if (parent != null)
                return parent;

            // Recurses once per tree level, and returns null once the root is passed without a
            // match.
            return TryFindParent<T>(parentObject);
        }

        /// <summary>
        /// Get parent object.
        /// </summary>
        /// <param name="child">child</param>
        /// <returns>parentObject = s.o.</returns>
        public static DependencyObject GetParentObject(this DependencyObject child)
        {
            if (child == null) return null;

            // Content elements are not visuals, so they are handled first, and both branches below
            // return before VisualTreeHelper.GetParent could be called on them.
            ContentElement contentElement = child as ContentElement;

            //if the content element is not empty
            if (contentElement != null)
            {
                DependencyObject parent = ContentOperations.GetParent(contentElement);
                if (parent != null)
                    return parent;

                // Falls back to the logical parent when the content host gives none; a plain
                // ContentElement without a host yields null.
                FrameworkContentElement fce = contentElement as FrameworkContentElement;
                return fce != null ? fce.Parent : null;
            }

            FrameworkElement frameworkElement = child as FrameworkElement;
            //if the framework element is not empty
            if (frameworkElement != null)
            {
                // Prefers the logical parent; elements built by a template often have none, so the
                // visual parent is used instead.
                DependencyObject parent = frameworkElement.Parent;
                if (parent != null)
                {
                    return parent;
                }
            }

            return VisualTreeHelper.GetParent(child);
        }

        /// <summary>
        /// Finds child objects from given source.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source">DependencyObject</param>
        /// <returns></returns>
        public static IEnumerable<T> FindChildren<T>(this DependencyObject source) where T : DependencyObject
        {
            if (source != null)
            {
                // Children come from GetChildObjects, so a FrameworkElement is searched through
                // its logical children only and its template parts are not reached.
                var childs = GetChildObjects(source);
                foreach (DependencyObject child in childs)
                {
                    //analyze if children match the requested type
                    if (child != null && child is T)
                    {
                        yield return (T)child;
                    }

                    // The search continues below matches as well, so results come depth-first in
                    // pre-order and include nested matches; nothing runs until the caller
                    // enumerates.
                    foreach (var item in FindChildren<T>(child))
                    {
                        yield return item;
                    }
                }
            }
        }

        /// <summary>
        /// Returns first visual tree of the desired type.
        /// </summary>
        /// <typeparam name="T">The type.</typeparam>
        /// <param name="reference">The reference.</param>
        /// <param name="point">The point.</param>
        /// <returns>Return of s.o.</returns>
        public static T TryFindFromPoint<T>(UIElement reference, Point point)
            where T : DependencyObject
        {
            // The point is relative to reference. The hit element itself is returned if it already
            // has type T, and otherwise its ancestors are searched.
            DependencyObject element = reference.InputHitTest(point) as DependencyObject;
            if (element == null) return null;
            else if (element is T) return (T)element;
            else return TryFindParent<T>(element);
        }
        /// <summary>
        /// Gets all child objects of the specified parent control.
        /// </summary>
        /// <param name="parent">Parent control</param>
        /// <returns>List with all DependencyObjects </returns>
        public static IEnumerable<DependencyObject> GetChildObjects(this DependencyObject parent)
        {

            if (parent == null) yield break;

            if (parent is ContentElement || parent is FrameworkElement)
            {
                //use the logical tree for content / framework elements
                foreach (object obj in LogicalTreeHelper.GetChildren(parent))
                {
                    // Logical children can be plain objects such as content strings, and only
                    // DependencyObjects are passed on.
                    var depObj = obj as DependencyObject;
                    if (depObj != null) yield return depObj;
                }
            }
            else
            {
                //use the visual tree per default
                int count = VisualTreeHelper.GetChildrenCount(parent);
                // Elements that are neither content nor framework elements, such as plain Visuals,
                // have their children read by index from the visual tree.
                for (int i = 0; i < count; i++)
                {
                    yield return VisualTreeHelper.GetChild(parent, i);
                }
            }
        }

        #endregion //Methoden
    }
}
