/*
 * Empty subclass that takes all behaviour from EditorToolAvatarAction; UnityEditor makes it
 * editor-only.
 */
using UnityEditor;

public class Tool_AvatarEditor: EditorToolAvatarAction
{
}
