/*
 * Adds a LoadingViewMB component to the scene object named "LoadingScreenCanvas" when this
 * behaviour starts.
 */
using UnityEngine;

namespace Braravex.SN {
    public class LoadingViewAnimationAttacherMB : MonoBehaviour {
        private void Start() {
            GameObject loadingView = GameObject.Find("LoadingScreenCanvas");
            loadingView.AddComponent<LoadingViewMB>();
        }
    }
}
