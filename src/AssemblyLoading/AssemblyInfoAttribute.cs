/*
 * Attribute taking a string argument that it discards without storing.
 */
using System;

namespace AssemblyLoading {
    internal class AssemblyInfoAttribute: Attribute {
        public AssemblyInfoAttribute(String str) {
        }
    }
}
