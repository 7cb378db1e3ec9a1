/*
 * An empty abstract ScriptableObject base that adds no members of its own.
 */
using UnityEngine;

namespace Rentetor {
    public abstract class RentetorScriptableObject : ScriptableObject {
    }
}
