/*
 * Copies per-node state from one object hierarchy to another whose descendants have the same
 * relative paths. Each instance maps every descendant of its root, inactive ones included, by the
 * path GetPath gives relative to the root. It also hashes the newline-joined list of those paths.
 * Equality compares only these hashes. CopyTo refuses to copy unless the two instances are equal,
 * and when detailed logging is on it logs which paths exist on only one side.
 */
using System.Collections.Generic;
using System.Text;

using UnityEngine;

namespace Braravex.Unity.Engine.Animation
{
    public class TransformSynchronizer
    {
        private static bool DETAILED_LOG = true;

        private Transform root;
        private Dictionary<string, Transform> mapping;
        private int hash;

        public string Name
        {
            get { return this.root.name; }
        }

        /// <summary>
        /// Names in ignoredTransforms are matched against each transform's own name, not its path,
        /// so every transform with such a name is left out. Its children are still mapped unless
        /// they are listed too.
        /// </summary>
        public TransformSynchronizer(Transform root, List<string> ignoredTransforms = null)
        {
            this.root = root;
            this.mapping = new Dictionary<string, Transform>();
            StringBuilder fullLabel = new StringBuilder();

            Transform[] transforms = this.root.GetComponentsInChildren<Transform>(true);
            foreach (Transform child in transforms)
            {
                if (child != root)
                {
                    if (ignoredTransforms != null)
                    {
                        if (ignoredTransforms.Contains(child.name))
                        {
                            continue;
                        }
                    }

                    string path = child.GetPath(this.root, false);
                    // Add throws if two descendants produce the same path.
                    mapping.Add(path, child);
                    fullLabel.AppendLine(path);
                }
            }

            // The hash depends on the order GetComponentsInChildren returns, so two trees with the
            // same names in a different sibling order get different hashes.
            string hashString = fullLabel.ToString();
            hash = hashString.GetHashCode();
        }

        #region Equals, GetHash

        public void CopyTo(TransformSynchronizer target)
        {
            if (!Equals(target))
            {
                Debug.LogError("Cannot copy state from " + Name + " to " + target.Name
                        + ": EqualityCheck failed! Please make sure that both transform trees are equally named.");
                if (DETAILED_LOG)
                {
                    Debug.LogError(GetDetailedDiff(target));
                }

                return;
            }

            Dictionary<string, Transform> otherMapping = target.mapping;
            // Walks the target's paths. For each one, the source transform at the same path copies
            // its state onto the target transform through CopyStateTo.
            foreach (KeyValuePair<string, Transform> pair in otherMapping)
            {
                Transform other = pair.Value;
                Transform my = this.mapping[pair.Key];

                my.CopyStateTo(other);
            }
        }

        private string GetDetailedDiff(TransformSynchronizer other)
        {
            List<string> onlyInSource = new List<string>();
            List<string> onlyInTarget = new List<string>();

            foreach (string path in this.mapping.Keys)
            {
                if (!other.mapping.ContainsKey(path))
                {
                    onlyInSource.Add(path);
                }
            }
            foreach (string path in other.mapping.Keys)
            {
                if (!this.mapping.ContainsKey(path))
                {
                    onlyInTarget.Add(path);
                }
            }

            StringBuilder builder = new StringBuilder();
            builder.Append("Only in Source:");
            builder.AppendLine();
            foreach (string path in onlyInSource)
            {
                builder.Append("\t" + path);
                builder.AppendLine();
            }
            builder.Append("Only in Target:");
            builder.AppendLine();
            foreach (string path in onlyInTarget)
            {
                builder.Append("\t" + path);
                builder.AppendLine();
            }

            return builder.ToString();
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // An exact type match is required, so an instance of a subclass is never equal.
            if (obj.GetType() != typeof(TransformSynchronizer))
            {
                return false;
            }

            TransformSynchronizer other = (TransformSynchronizer)obj;

            // Two trees are equal when their path-list hashes match. GetHashCode returns the same
            // value, which keeps it consistent with Equals.
            return this.hash == other.hash;
        }

        public override int GetHashCode()
        {
            return this.hash;
        }

        #endregion
    }
}
