// Stand-ins for the NGUI widgets the scripts use: a label with its text, and a font.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
}

public class UIFont : MonoBehaviour
{
}
