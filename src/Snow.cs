/*
 * Switches between three snow effect objects from a test overlay. Start turns all three off. Each
 * frame, OnGUI draws buttons: choosing an effect activates it and deactivates the other two, so
 * the buttons leave at most one active, and Close turns all three off.
 */
using UnityEngine;


    public class Snow : MonoBehaviour
    {
        public GameObject Blizzard;
        public GameObject FastSnow;
        public GameObject FluffySnow;

        void OnGUI()
        {
            // GUILayout.Button returns true only on the frame it is clicked, so each branch runs
            // once per click.
            if (GUILayout.Button("Blizzard"))
            {
                Blizzard.SetActiveRecursively(true);
                FastSnow.SetActiveRecursively(false);
                FluffySnow.SetActiveRecursively(false);
            }

            if (GUILayout.Button("FastSnow"))
            {
                FastSnow.SetActiveRecursively(true);
                Blizzard.SetActiveRecursively(false);
                FluffySnow.SetActiveRecursively(false);
            }

            if (GUILayout.Button("FluffySnow"))
            {
                FluffySnow.SetActiveRecursively(true);
                Blizzard.SetActiveRecursively(false);
                FastSnow.SetActiveRecursively(false);
            }

            if (GUILayout.Button("Close"))
            {
                Blizzard.SetActiveRecursively(false);
                FastSnow.SetActiveRecursively(false);
                FluffySnow.SetActiveRecursively(false);
            }
        }

        void Start()
        {
            Blizzard.SetActiveRecursively(false);
            FastSnow.SetActiveRecursively(false);
            FluffySnow.SetActiveRecursively(false);
        }
    }
