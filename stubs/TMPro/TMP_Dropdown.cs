// Stand-in for TextMesh Pro's dropdown (TMP_Dropdown): keeps the selected option's index.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Dropdown : Selectable
    {
        [SerializeField] int m_Value;

        public int value
        {
            get => m_Value;
            set => m_Value = value;
        }
    }
}
