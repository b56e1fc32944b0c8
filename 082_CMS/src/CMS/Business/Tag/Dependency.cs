/*
 * Keeps a tree of dependencies between info objects, where each node wraps one InfoLite and a list
 * of child nodes, and every query walks depth-first from the node it is called on. Add and
 * AddRange build the tree, either under this node or, through Add(parent, child), under every node
 * anywhere that equals the parent. Remove, Find, Value, HasModel, Depth and IsParent search it.
 * Branches records the nodes leading from a root down to a target on a caller's stack, which
 * Find(parent, child), FindSiblings and ToPath then consume. Several walks carry a visited stack,
 * so an info already on the current path is not entered again.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Text;

using CMS.Business.Util;
using CMS.Business.Serialization;
using CMS.Business.DataDriven;


namespace CMS.Business.Tag
{
	/// <summary>
	/// Serializable tree of dependencies between info objects.
	/// </summary>
	[Serializable()]
    public class Dependency
    {
        #region Constructors

        /// <summary>
        /// Initializes a new dependency for the given info
        /// </summary>
        public Dependency(InfoLite info)
		{
			// Stores the caller's InfoLite as this node's identity; children are attached
			// afterwards through Add.
			this.info = info;
		}

		#endregion

		#region Public Members

        /// <summary>
        /// Identity of the node. Is and InfoLite's == compare it by infoId plus modelId ignoring
        /// case, while Add, HasValue and IsParent compare infoId alone.
        /// </summary>
        public InfoLite info = InfoLite.Empty;

        /// <summary>
        /// Child nodes in insertion order; every search returns the first match in this order.
        /// </summary>
        public List<Dependency> values = new List<Dependency>();

		#endregion

        #region Properties

        /// <summary>
        /// True when this node's model id equals the known entity model id, ignoring case.
        /// </summary>
        public bool Entity
        {
            get { return string.Compare(this.info.modelId, KnownDataDrivenEntities.ENTITY, true) == 0; }
        }

        #endregion
        
		#region ISerializable

		/// <summary>
		/// Deserializes the Dependency
		/// </summary>
		/// <param name="info">The sterilized information</param>
		/// <param name="context">The streaming context</param>
        public Dependency(SerializationInfo info, StreamingContext context)
		{
			// Walks whatever entries were stored instead of asking for fixed keys, so a missing
			// entry leaves its field at the initializer: InfoLite.Empty for "a" and an empty list
			// for "b".
			SerializationInfoEnumerator ie = info.GetEnumerator();

			while (ie.MoveNext())
			{
				SerializationEntry se = ie.Current;

				switch (se.Name)
				{
					case "a":
                        // Key "a" holds this node's InfoLite.
                        this.info = (InfoLite)info.GetValue(se.Name, typeof(InfoLite));
						break;
                    case "b":
                        // Key "b" holds the child nodes, read back as a list through
                        // SerializationCollection.
                        this.values = SerializationCollection.Deserialize<Dependency>(se.Name, false, info, context);
						break;
				}
			}
		}

		/// <summary>
		/// Serializes the current Dependency
		/// </summary>
		/// <param name="info">The sterilized information</param>
		/// <param name="context">The streaming context</param>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// An info equal to Empty (same infoId and model id) is left out; the reader then
			// restores it through the field default.
			if (this.info != InfoLite.Empty)
			{
				info.AddValue("a", this.info, typeof(InfoLite));
			}
            // The child list is written even when it is empty.
            SerializationCollection.Serialize<Dependency>("b", this.values, false, info, context);
		}
		#endregion

		#region Dependency Functions

		#region Public

        /// <summary>
        /// Wraps the info in a new leaf node, which then goes through the same duplicate check as
        /// any other node.
        /// </summary>
        public void Add(InfoLite info)
        {
            this.Add(new Dependency(info));
        }

        public void Add(Dependency value)
        {
            // Only direct children are checked, and only by infoId. Adding info 5 of model X when
            // a child already holds info 5 of model Y does nothing, and the caller is not told.
            foreach (Dependency child in this.values)
            {
                if (child.info.infoId == value.info.infoId)
                {
                    return;
                }
            }

            this.values.Add(value);
        }

        /// <summary>
        /// Attaches child under every node in the whole tree, this one included, whose info equals
        /// parent. Nothing is added when no node matches, and no duplicate check is made, so
        /// repeating the call adds the child again.
        /// </summary>
        public void Add(InfoLite parent, InfoLite child)
        {
            this.Add(this, parent, child);
        }

        /// <summary>
        /// Add
        /// </summary>
        private void Add(Dependency dependency, InfoLite parent, InfoLite child)
        {
            // Children are walked before the append below, so the new node is not visited in the
            // same call, and the list is not changed while it is being enumerated, which List<T>
            // requires.
            foreach (Dependency c in dependency.values)
            {
                this.Add(c, parent, child);
            }
            if (dependency.info == parent)
            {
                // Each matching node gets its own new node wrapping the same child InfoLite.
                dependency.values.Add(new Dependency(child));
            }
        }

        /// <summary>
        /// Add
        /// </summary>
        public void AddRange(List<Dependency> dependencies)
        {
            // Each entry goes through Add, so entries whose infoId already appears among the
            // direct children are dropped.
            foreach (Dependency val in dependencies)
            {
                this.Add(val);
            }
        }

        /// <summary>
        /// Remove
        /// </summary>
        public bool Remove(InfoLite child)
        {
            // Removes one node that matches child by infoId and model. At each level a matching
            // direct child is removed; otherwise that child's subtree is searched, and the walk
            // stops at the first success. Only one occurrence goes per call.
            Dependency remove = null;
            foreach (Dependency depen in this.values)
            {
                if (depen.Is(child))
                {
                    remove = depen;
                    // The match is removed after the loop, because removing inside the foreach
                    // would break its enumerator.
                    break;
                }
                else if (depen.Remove(child))
                {
                    return true;
                }
            }

            if (remove != null)
            {
                this.values.Remove(remove);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns this node, or the first descendant in pre-order that matches by infoId and model
        /// id, or null when there is none.
        /// </summary>
        public Dependency Find(InfoLite child)
        {
            if (this.Is(child))
            {
                return this;
            }

            foreach (Dependency val in this.values)
            {
                Dependency search = val.Find(child);
                if (search != null)
                {
                    return search;
                }
            }

            return null;
        }

        ///<summary>
        /// Find a single dependency of type parent, that belongs to child's path
        ///</summary>
        public Dependency Find(InfoLite parent, InfoLite child)
         {
             // First checks that child can be reached from this node. It then collects the nodes
             // equal to parent and returns the first one with a descendant of child's infoId. The
             // stack holds copies of the nodes along the way and is not otherwise used here.
             Stack<Dependency> branch = new Stack<Dependency>();

             if (!this.Branches(this, child, branch) || branch.Count == 0)
             {
                 return null;
             }
             List<Dependency> leafs = new List<Dependency>();
             // FindLeafs stops descending at a match, so a parent node nested under another parent
             // node is not collected.
             this.FindLeafs(this, parent, leafs);
             foreach (Dependency search in leafs)
             {
                 if (search.IsParent(child))
                 {
                     return search;
                 }
             }
             return null;
         }

        ///<summary>
        /// Returns a list of InfoLites that have the same type as child that are at the same
        /// depth as child in the dependency and on the same path.
        ///</summary>
        public List<InfoLite> FindSiblings(InfoLite child, SiblingDepth depth)
        {
            // Gathers each distinct info in the tree whose model matches child's, in pre-order.
            // With AllDepths this list is returned as is, child included.
            List<InfoLite> list = new List<InfoLite>();
            this.FindByModel(child.modelId, this, ref list);
            if (depth == SiblingDepth.AllDepths)
            {
                return list;
            }
            // For SameDepth, builds the model path from the root to child and keeps only other
            // infos whose own path has the same models, ignoring case. The stack is reused for
            // every candidate: ToPath pops it empty, and a failed Branches call leaves it
            // unchanged.
            Stack<Dependency> branch = new Stack<Dependency>();
            if (!this.Branches(this, child, branch) || branch.Count == 0)
            {
                // Returns null, not an empty list, when child is not reachable from this node.
                return null;
            }
            string path = this.ToPath(branch);
            List<InfoLite> members = new List<InfoLite>();
            foreach (InfoLite item in list)
            {
                // Skips child itself and any info already accepted.
                if (item == child || members.Contains(item))
                {
                    continue;
                }
                if (this.Branches(this, item, branch) && branch.Count != 0 && 0 == string.Compare(path, this.ToPath(branch), true))
                {
                    members.Add(item);
                }
            }
            return members;
        }

        /// <summary>
        /// Pops the whole stack, top first, and inserts each model id at the front, so the text
        /// reads from root to target. For example, root model R, then M, then target T gives
        /// "R\M\T". The stack is empty afterwards, and an empty stack would throw on the first Pop,
        /// which callers avoid by checking Count.
        /// </summary>
        private string ToPath(Stack<Dependency> values)
        {
            StringBuilder buffer = new StringBuilder();
            for (Dependency depend = values.Pop(); depend != null; depend = values.Count == 0 ? null : values.Pop())
            {
                if (buffer.Length != 0)
                {
                    buffer.Insert(0, "\\");
                }
                buffer.Insert(0, depend.info.modelId);
            }
            return buffer.ToString();
        }

        /// <summary>
        /// Pre-order walk that adds each info whose model matches, ignoring case. Contains uses
        /// InfoLite equality, so an info reached along several branches is listed once.
        /// </summary>
        private void FindByModel(string modelId, Dependency dependency, ref List<InfoLite> values)
        {
            if (dependency == null)
            {
                return;
            }
            if (0 == string.Compare(dependency.info.modelId, modelId, true) && !values.Contains(dependency.info))
            {
                values.Add(dependency.info);
            }
            if (dependency.values.Count != 0)
            {
                foreach (Dependency child in dependency.values)
                {
                    this.FindByModel(modelId, child, ref values);
                }
            }
        }

        /// <summary>
        /// Collects nodes equal to parent by infoId and model, and does not look below a node that
        /// matched.
        /// </summary>
        private void FindLeafs(Dependency dependency, InfoLite parent, List<Dependency> leafs)
        {
            if (dependency.Is(parent))
            {
                leafs.Add(dependency);
            }
            else
            {
                foreach (Dependency child in dependency.values)
                {
                    this.FindLeafs(child, parent, leafs);
                }
            }
        }

        /// <summary>
        /// Returns true when focusId is at or below dependency. On success the nodes leading to the
        /// match stay on the stack, with the matching tree node pushed last.
        /// </summary>
        public bool Branches(Dependency dependency, InfoLite focusId, Stack<Dependency> branch)
        {
            // A fresh visited stack per call means the loop protection covers only this one walk.
            return Branches(dependency, focusId, branch, new Stack<InfoLite>());
        }

        private bool Branches(Dependency dependency, InfoLite focusId, Stack<Dependency> branch, Stack<InfoLite> visited)
        {
            // An info already on the current recursion path ends this branch, which keeps a tree
            // that refers back to an ancestor from recursing forever. Matching uses InfoLite
            // equality, so any node with the same infoId and model counts as already visited.
            if (visited.Contains(dependency.info))
            {
                return false;
            }

            try
            {
                // The finally below pops this entry on every exit, so visited always mirrors the
                // current path.
                visited.Push(dependency.info);

                if (dependency.Is(focusId))
                {
                    // On a match the real tree node is pushed, so callers get it together with its
                    // children.
                    branch.Push(dependency);
                    return true;
                }
                else
                {
                    // Other levels push a bare copy, so later changes to stack entries do not
                    // touch the tree.
                    branch.Push(new Dependency(dependency.info));

                    // When this level's model is the entity model, its copy is kept so that
                    // siblings can be attached to it after a match below.
                    Dependency onPath = branch.Count != 0 && 0 == string.Compare(branch.Peek().info.modelId, KnownDataDrivenEntities.ENTITY, true) ? branch.Peek() : null;
                    bool found = false;
                    foreach (Dependency child in dependency.values)
                    {
                        if (this.Branches(child, focusId, branch, visited))
                        {
                            found = true;
                        }
                    }

                    List<Dependency> siblings = new List<Dependency>();
                    if (found)
                    {
                        foreach (Dependency sibling in dependency.values)
                        {
                            // After a match, a child counts as a sibling when no node in its
                            // subtree has focusId's model. Value and HasModel both search by model
                            // id only.
                            if (sibling.Value(focusId) == null || !sibling.HasModel(focusId.modelId))
                            {
                                siblings.Add(sibling);
                            }
                        }
                    }
                    else
                    {
                        siblings.AddRange(dependency.values);
                        // With no match below, this level's copy is popped, leaving the stack as
                        // it was on entry.
                        branch.Pop();
                    }

                    // Siblings are added only to the entity-model copy on the stack, never to the
                    // tree itself.
                    if (found && onPath != null && siblings.Count != 0)
                    {
                        foreach (Dependency sibling in siblings)
                        {
                            if (!onPath.values.Contains(sibling))
                            {
                                onPath.values.AddRange(siblings);
                            }
                        }
                    }

                    return found;
                }
            }
            finally
            {
                visited.Pop();
            }
        }

        ///<summary>
        /// Returns the path (serially) for the given id.
        ///</summary>
        public List<InfoLite> DependencyList(int infoId)
        {
            // Flattens, in pre-order, every info from the node with infoId downward. The root is
            // included only when it is that node. With root 1, child 2 and grandchild 3,
            // DependencyList(2) gives [2, 3] and DependencyList(1) gives [1, 2, 3].
            return this.DependencyList(infoId, this.info.infoId == infoId);
        }

        ///<summary>
        /// Returns the path (serially) for the given id.
        ///</summary>
        public List<InfoLite> DependencyList(int infoId, bool appending)
        {
            // Passing appending as true lists everything from this node down, whatever infoId is.
            return this.DependencyList(infoId, appending, new Stack<InfoLite>());
        }

        private List<InfoLite> DependencyList(int infoId, bool appending, Stack<InfoLite> visited)
        {
            List<InfoLite> list = new List<InfoLite>();
            // An info already on the current path yields an empty list. Because visited is popped
            // on the way back, the same info under another branch is still listed.
            if (visited.Contains(this.info))
            {
                return list;
            }
            visited.Push(this.info);
            if (appending)
            {
                list.Add(this.info);
            }
            foreach (Dependency child in values)
            {
                // Once appending is true at a node, every descendant inherits it.
                list.AddRange(child.DependencyList(infoId, appending || child.info.infoId == infoId, visited));
            }
            visited.Pop();
            return list;
        }

        /// <summary>
        /// Walks toward the node with infoId and returns the last info of modelId met on the way,
        /// the target included. At the target, a single matching value loaded from the entity
        /// object can replace that answer. Returns InfoLite.Empty when no candidate is found.
        /// </summary>
        public InfoLite ClosestBeforeOrEquals(IDataDrivenInfo info, int infoId, string modelId)
        {
            InfoLite closestInfo = InfoLite.Empty;

            this.ClosestBeforeOrEquals(info, this, infoId, modelId, ref closestInfo);

            return closestInfo;
        }

        /// <summary>
        /// The same search, matching the target by InfoLite equality and settling the last step
        /// from the tree instead of from a loaded entity.
        /// </summary>
        public InfoLite ClosestBeforeOrEquals(InfoLite parent, InfoLite child, string modelId)
        {
            InfoLite closestInfo = InfoLite.Empty;

            this.ClosestBeforeOrEquals(parent, this, child, modelId, ref closestInfo);

            return closestInfo;
        }

        /// <summary>
        /// ClosestBeforeOrEquals
        /// </summary>
        private bool ClosestBeforeOrEquals(InfoLite parent, Dependency dependency, InfoLite info, string modelId, ref InfoLite closestInfo)
        {
            // A node of the wanted model becomes the candidate, so the deepest match on the path
            // wins, and the target itself counts.
            if (string.Compare(dependency.info.modelId, modelId, true) == 0)
            {
                closestInfo = dependency.info;
            }

            if (dependency.info == info)
            {
                // Finds the first occurrence of the target that has a descendant with the same
                // infoId. When there is none, the candidate found so far is kept.
                Dependency focus = this.Find(dependency.info, info);
                if (focus == null)
                {
                    return true;
                }
                // When the focus node has a contact-model child, the next check moves into that
                // child.
                foreach (Dependency v in focus.values)
                {
                    if (string.Compare(v.info.modelId, KnownDataDrivenEntities.CONTACT, true) == 0)
                    {
                        focus = v;
                        break;
                    }
                }
                foreach (Dependency v in focus.values)
                {
                    // A child of the wanted model replaces the candidate only when it is the focus
                    // node's only child.
                    if (string.Compare(v.info.modelId, modelId, true) == 0 && focus.values.Count == 1)
                    {
                        closestInfo = v.info;
                        break;
                    }
                }
                return true;
            }

            foreach (Dependency child in dependency.values)
            {
                // The candidate is saved before each child, so one picked up in a branch that does
                // not reach the target is put back.
                InfoLite priorDocumentId = closestInfo;
                if (this.ClosestBeforeOrEquals(parent, child, info, modelId, ref closestInfo))
                {
                    return true;
                }
                else
                {
                    if (closestInfo != priorDocumentId)
                    {
                        closestInfo = priorDocumentId;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// ClosestBeforeOrEquals
        /// </summary>
        private bool ClosestBeforeOrEquals(IDataDrivenInfo info, Dependency dependency, int infoId, string modelId, ref InfoLite closestInfo)
        {
            if (string.Compare(dependency.info.modelId, modelId, true) == 0)
            {
                closestInfo = dependency.info;
            }

            if (dependency.info.infoId == infoId)
            {
                // Loads the object for the target id out of the supplied info graph.
                IDataDrivenInfo subInfo = EntityUtil.Find(info, dependency.info.infoId) as IDataDrivenInfo;
                if (subInfo == null)
                {
                    return true;
                }

                // An attribute that holds a contact-model info, on a model marked as extending the
                // entity (true by default), replaces the object being inspected.
                foreach (IDataDrivenAttribute attribute in subInfo.Attributes)
                {
                    if (attribute.Value is IDataDrivenInfo
                        && attribute.Model.Attributes.GetBoolean(OneToManyConstants.EXTENDS_ENTITY, true)
                        && string.Compare((attribute.Value as IDataDrivenInfo).ModelId, KnownDataDrivenEntities.CONTACT, true) == 0)
                    {
                        subInfo = attribute.Value as IDataDrivenInfo;
                        break;
                    }
                }

                // Uses the attribute named by modelId. A single info value is taken directly, a
                // one-to-many collection only when it holds exactly one item, and anything else
                // gives null.
                IDataDrivenAttribute att = subInfo[modelId];
                subInfo = att != null && att.Value is IDataDrivenInfo
                    ? att.Value as IDataDrivenInfo
                    : att != null && att.Value is OneToManyCollection && (att.Value as OneToManyCollection).Count == 1
                        ? (att.Value as OneToManyCollection)[0]
                        : null;

                if (subInfo != null
                    && subInfo != null
                    && string.Compare(subInfo.ModelId, modelId, true) == 0)
                {
                    // Replaces the tree candidate with the shared InfoLite for the loaded object.
                    closestInfo = InfoLite.Instance(subInfo);
                }

                return true;
            }

            foreach (Dependency child in dependency.values)
            {
                InfoLite priorDocumentId = closestInfo;
                if (this.ClosestBeforeOrEquals(info, child, infoId, modelId, ref closestInfo))
                {
                    return true;
                }
                else
                {
                    // In this overload candidates are compared by infoId only.
                    if (closestInfo.infoId != priorDocumentId.infoId)
                    {
                        closestInfo = priorDocumentId;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the first node below this one, in pre-order, whose model id matches info's,
        /// ignoring case. infoId is not compared, and this node itself is never returned.
        /// </summary>
        public Dependency Value(InfoLite info)
        {
            foreach (Dependency child in this.values)
            {
                if (string.Compare(child.info.modelId, info.modelId, true)
                    == 0)
                {
                    return child;
                }

                Dependency search = child.Value(info);
                if (search != null)
                {
                    return search;
                }
            }

            return null;
        }

        /// <summary>
        /// True when any descendant, not counting this node, has the model id.
        /// </summary>
        public bool HasModel(string modelId)
        {
            foreach (Dependency child in this.values)
            {
                if (0 == string.Compare(child.info.modelId, modelId, true) || child.HasModel(modelId))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Checks direct children only, and by infoId only.
        /// </summary>
        public bool HasValue(InfoLite info)
        {
            foreach (Dependency child in this.values)
            {
                if (child.info.infoId == info.infoId)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gives the depth of the first match in pre-order, counting from the given start, or -1
        /// when info is absent.
        /// </summary>
        private int Depth(InfoLite info, int depth)
        {
            if (this.Is(info))
            {
                return depth;
            }

            foreach (Dependency child in this.values)
            {
                int search = child.Depth(info, depth + 1);
                if (search != -1)
                {
                    return search;
                }
            }

            return -1;
        }

        public int Depth(InfoLite info)
        {
            // Starts at 1, so this node is depth 1 and its children are depth 2.
            return this.Depth(info, 1);
        }

        public bool Contains(InfoLite info)
        {
            // This node must match by infoId and model, while a descendant needs only a matching
            // infoId.
            return this.Is(info) || this.IsParent(info);
        }

        public bool Is(InfoLite info)
        {
            return this.info.infoId == info.infoId
                && 0 == string.Compare(info.modelId, this.info.modelId, true);
        }

        public bool IsParent(InfoLite info)
        {
            return this.IsParent(this, info, new Stack<Dependency>());
        }

        /// <summary>
        /// Searches the descendants for info's infoId, ignoring model. Visited holds node
        /// references, so reaching the same node twice stops the recursion.
        /// </summary>
        private bool IsParent(Dependency dependency, InfoLite info, Stack<Dependency> visited)
        {
            if (visited.Contains(dependency))
            {
                return false;
            }
            visited.Push(dependency);
            foreach (Dependency child in dependency.values)
            {
                if (child.info.infoId == info.infoId)
                {
                    return true;
                }
                else if (this.IsParent(child, info, visited))
                {
                    return true;
                }
            }
            visited.Pop();
            return false;
        }

        public override string ToString()
        {
            return this.info == null ? string.Empty : string.Format("{0}.{1}", this.info.modelId, this.info.infoId);
        }

        #endregion

        #region Private

        /// <summary>
        /// AllDepths returns every info of the model; SameDepth keeps only infos whose path of
        /// models from the root matches child's.
        /// </summary>
        public enum SiblingDepth
        {
            SameDepth,
            AllDepths,
        }

        #endregion

		#endregion
	}
}
