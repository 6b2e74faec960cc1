/*
 * Holds four integer edge insets with value equality over all four sides.
 */
using UnityEngine;

[System.Serializable]
public class UniWebViewEdgeInsets{
    public int top;
    public int left;
    public int bottom;
    public int right;

    public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight) {
        top = aTop;
        left = aLeft;
        bottom = aBottom;
        right = aRight;
    }

    public override int GetHashCode() {
        // Hashing the sum lets unequal insets such as (1,0,0,0) and (0,1,0,0) collide, while equal
        // insets always hash alike.
        return (top + left + bottom + right).GetHashCode();
    }
    public override bool Equals (object obj) {
        // Exact type match, so a subclass instance never equals a base instance.
        if (obj == null || GetType () != obj.GetType ()) {
            return false;
        }
        UniWebViewEdgeInsets l = (UniWebViewEdgeInsets)obj;
        return (top == l.top) && (left == l.left) && (bottom == l.bottom) && (right == l.right);
    }
    public static bool operator ==(UniWebViewEdgeInsets inset1, UniWebViewEdgeInsets inset2) {
        // Equals is called on the left operand, so a null left side throws NullReferenceException.
        return inset1.Equals (inset2);
    }
    public static bool operator !=(UniWebViewEdgeInsets inset1, UniWebViewEdgeInsets inset2) {
        return !inset1.Equals (inset2);
    }

}
