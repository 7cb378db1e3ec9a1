using UnityEngine;

namespace Rentetor {
    public static class ObjectExtensions {
        // The engine's == null: true for a null reference and for an object the engine has destroyed.
        public static bool IsNull(this Object obj) => obj == null;
        public static bool IsNotNull(this Object obj) => obj != null;
    }
}
