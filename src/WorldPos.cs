/*
 * An integer grid position, equal to another exactly when all three coordinates match and hashed
 * from those three, so it works as a dictionary key; Serializable lets chunk saves write it.
 */
using System;

[Serializable]
public struct WorldPos : IEquatable<WorldPos> {
    public int x, y, z;

    public WorldPos(int x, int y, int z) {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public bool Equals(WorldPos other) {
        return x == other.x && y == other.y && z == other.z;
    }

    public override bool Equals(object obj) {
        return obj is WorldPos other && Equals(other);
    }

    public override int GetHashCode() {
        return HashCode.Combine(x, y, z);
    }

    public override string ToString() {
        return $"({x}, {y}, {z})";
    }
}
