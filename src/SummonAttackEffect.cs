/*
 * Unity component whose only behavior is hiding its own GameObject on request.
 */
using UnityEngine;

public class SummonAttackEffect : MonoBehaviour {
        private void Start()
        {
        }

        private void Update()
        {
        }

        public void deactivate()
        {
            // Turns off the whole GameObject, including its children, not just this component.
            this.gameObject.SetActive(false);
        }
    }
