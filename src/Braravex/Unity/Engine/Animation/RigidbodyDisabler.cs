/*
 * Freezes and restores the physics of every Rigidbody under a GameObject. The constructor records
 * each body's isKinematic flag. Disable makes all of the bodies kinematic, and Enable stops them
 * and puts back the recorded flags.
 */
using System.Collections.Generic;

using UnityEngine;

namespace Braravex.Unity.Engine.Animation
{
    public class RigidbodyDisabler
    {
        #region Private Fields

        private Dictionary<Rigidbody, bool> kinematicSettings;

        #endregion

        #region Public Methods

        public RigidbodyDisabler(GameObject gameObject)
        {
            // Without includeInactive, only bodies on active objects are collected, and bodies
            // added later are never tracked.
            Rigidbody[] rigidbodies = gameObject.GetComponentsInChildren<Rigidbody>();
            kinematicSettings = new Dictionary<Rigidbody, bool>();

            foreach (Rigidbody rigid in rigidbodies)
            {
                kinematicSettings.Add(rigid, rigid.isKinematic);
            }
        }

        public void Disable()
        {
            foreach (KeyValuePair<Rigidbody, bool> kinematicSetting in kinematicSettings)
            {
                kinematicSetting.Key.isKinematic = true;
            }
        }

        public void Enable()
        {
            foreach (KeyValuePair<Rigidbody, bool> kinematicSetting in kinematicSettings)
            {
                Rigidbody rigidbody = kinematicSetting.Key;

                // Velocity is zeroed and drag set to 0 before the recorded flag is restored, so a
                // body that becomes non-kinematic again starts at rest. The earlier drag value is
                // not recorded.
                rigidbody.Sleep();
                rigidbody.velocity = Vector3.zero;
                rigidbody.drag = 0.0F;
                rigidbody.isKinematic = kinematicSetting.Value;
            }
        }

        #endregion
    }
}
