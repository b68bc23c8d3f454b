/*
 * Holds help data for the inspector: a title, a text, a message type and a lock flag that a
 * context-menu command clears.
 */
using UnityEngine;




        public class CFX_InspectorHelp : MonoBehaviour
        {
        [ContextMenu("Unlock editing")]
        void Unlock()
        {
            Locked = false;
        }
            public bool Locked;
            public string Title;
            public string HelpText;
            public int MsgType;
        }
