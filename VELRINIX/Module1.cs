using System.Windows.Forms;

namespace VELRINIX
{
    /// <summary>
    /// 共通の小さな関数を集めたクラスです。
    /// </summary>
    public static class Module1
    {
        /// <summary>
        /// 呼び出したスレッドを指定ミリ秒停止します (メッセージは処理しません)。
        /// </summary>
        public static void Sleep(int nMilliseconds)
        {
            System.Threading.Thread.Sleep(nMilliseconds);
        }

        /// <summary>
        /// キー (Name と Text) と Tag を設定したノードを追加し、そのノードを返します。
        /// </summary>
        public static TreeNode BratadexAddNode(TreeNodeCollection nodes, string strKey, object objTag)
        {
            TreeNode node = nodes.Add(strKey, strKey);
            node.Tag = objTag;
            return node;
        }

        /// <summary>
        /// 配下のすべての階層からキーが一致するノードを探し、その Tag を更新します。
        /// </summary>
        public static void BratadexNodeUpdate(TreeNodeCollection nodes, string strKey, object objTag)
        {
            foreach (TreeNode node in nodes.Find(strKey, true))
            {
                node.Tag = objTag;
            }
        }
    }
}
