/*
 * An empty Unity component that gives IDailyBonusWindow a scene object.
 */
using CyvoVia.Gourmania.View.Game;
using UnityEngine;

namespace CyvoVia.Gourmania.View.Windows
{
    public sealed class DailyBonusWindow : MonoBehaviour, IDailyBonusWindow
    {
    }
}
