/*
 * Static helpers search a WinForms TreeNode hierarchy by Tag. GetAncestorNode walks upward through
 * Parent links to the nearest node whose Tag has exactly the given type. FindTag walks downward
 * depth first to a node holding a given Tag object. Both return null when nothing matches or the
 * start node is null.
 */
using System;
using System.Windows.Forms;

using Bratadex.Drawing;

namespace Bratadex.Ctrl
{
    public class TreeView
    {
        /// <summary>
        /// 指定したキーに基づいた親ノードを取得するメソッドになります。
        /// 見つからない場合は、空を返すメソッドです。
        /// </summary>
        /// <param name="tnTarget">親ノードを再帰的に追いかけたいTreeNode</param>
        /// <param name="typNodeTag">見つけたいNode Type</param>
        /// <returns></returns>
        /// <remarks>処理詳細		
        /// 親のノードが無くなるまでループ		
        /// 見つけたいTypeと配置されているTypeを判定し		
        /// 等しくなった場合見つけたアイテムを返す		
        /// 見つからない場合は NULL を返す		
        /// </remarks>
        public static System.Windows.Forms.TreeNode GetAncestorNode(System.Windows.Forms.TreeNode tnTarget, Type typNodeTag)
        {
            if (tnTarget != null)
            {
                do
                {
                    // The start node itself is tested before any parent, and a node with a null
                    // Tag is skipped.
                    if (tnTarget.Tag != null)
                    {
                        // The type test is exact, so a Tag of a derived type does not match its
                        // base type.
                        if (tnTarget.Tag.GetType() == typNodeTag)
                        {
                            return tnTarget;
                        }
                        else
                        {
                            tnTarget = tnTarget.Parent;
                        }
                    }
                    else
                    {
                        tnTarget = tnTarget.Parent;
                    }

                } while (tnTarget != null);
            }

            return null;
        }

        /// <summary>
        /// 指定したTreeノード内でタグの同じノードを捜索し
        /// タグの一致したノードの参照を返すか、見つからなければ空を返す。
        /// </summary>
        /// <param name="tnTarget">捜索元TreeNode</param>
        /// <param name="objTag">探したいNodeのタグ</param>
        /// <returns></returns>
        /// <remarks>処理詳細		
        /// ノードのタグの値と、探したいタグの値が一致する場合はそのノードを返す		
        /// 一致しない場合は子ノードごとに再帰的に捜索する		
        /// 子ノード以下で見つかった場合は見つけたノードの参照を返す		
        /// 見つからない場合は NULL を返す		
        /// </remarks>
        public static System.Windows.Forms.TreeNode FindTag(System.Windows.Forms.TreeNode tnTarget, System.Object objTag)
        {
            if (tnTarget == null) return null;

            // == on object compares references, so a boxed number or an equal but separate string
            // does not match, and a null objTag matches the first node that has no Tag.
            if (tnTarget.Tag == objTag)
            {
                return tnTarget;
            }

            int nCount = tnTarget.Nodes.Count;
            // Children are searched in order and depth first, so the first match in pre-order is
            // returned.
            for (int i = 0; i < nCount; i++)
            {
                TreeNode tnFound = FindTag(tnTarget.Nodes[i], objTag);
                if (tnFound != null)
                {
                    return tnFound;
                }
            }

            return null;
        }
    }
}
