/*
 * A Unity component window whose Statistics are settable here, though ILevelTargetsFailWindow
 * exposes them read-only.
 */
using CyvoVia.Gourmania.Model.Play.Field;
using CyvoVia.Gourmania.View.Level;
using UnityEngine;

namespace CyvoVia.Gourmania.View.Windows
{
    public sealed class LevelTargetsFailWindow : MonoBehaviour, ILevelTargetsFailWindow
    {
        public PlayFieldStatistics Statistics { get; set; }
    }
}
