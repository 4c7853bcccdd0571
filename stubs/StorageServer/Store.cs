// Stand-in for the storage service (not the service itself): the accounts and, per account, the
// stored tree, the tags and the autobackup runs, kept under <dataDir>/store/<accountId>/ as
// tree.xml plus one blob file per uploaded file or autobackup copy.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;

namespace VELRINIX.Stubs
{
    /// <summary>A stored file or folder. Root entries have ParentId "".</summary>
    public class Node
    {
        public string Id, ParentId = "", Name, FileType, SaveTime, ModifiedTime;
        public bool Folder, Hidden;
        public long Size;
        public int Atime, Mtime;
        public List<string> Tags = new List<string>();
        /// <summary>Autobackup copies of a file, one per run date.</summary>
        public List<Copy> Copies = new List<Copy>();
        /// <summary>Run dates in which autobackup created this folder.</summary>
        public List<string> Dates = new List<string>();
    }

    /// <summary>A file as one autobackup run (Date) stored it.</summary>
    public class Copy
    {
        public string Date, RelativePath;
        public long Size;
        public int Atime, Mtime;
        public bool Hidden;
    }

    public class TagUse
    {
        public string Name, UseTime;
    }

    /// <summary>An autobackup run; Date (yyyyMMddHHmmss) names its generation.</summary>
    public class Run
    {
        public string Id, ClientId, FromFolder, ToFolderId, Date, EndAt, ErrorStatus;
        public bool Open;
        public long FileCount, FileSize;
    }

    public class Tree
    {
        public List<Node> Nodes = new List<Node>();
        public List<TagUse> Tags = new List<TagUse>();
        public List<Run> Runs = new List<Run>();
    }

    /// <summary>A line of accounts.txt and the account's stored data.</summary>
    public class Account
    {
        public const string MY_FOLDER = "My Folder", AUTOBACKUP_FOLDER = "Autobackup";
        public string Id, LoginId, Password, Nickname, Email, Status;
        public long Capacity;
        public Tree Tree;
        private string m_strDir;

        /// <summary>Reads login_id, password, nickname, email, status, capacity (tab-separated).</summary>
        public static List<Account> LoadAll(string strDataDir)
        {
            List<Account> lst = new List<Account>();
            foreach (string strLine in File.ReadAllLines(Path.Combine(strDataDir, "accounts.txt"), Encoding.UTF8))
            {
                string[] ary = strLine.Split('\t');
                if (strLine.StartsWith("#") || ary.Length < 6)
                {
                    continue;
                }
                Account a = new Account { LoginId = ary[0], Password = ary[1], Nickname = ary[2], Email = ary[3], Status = ary[4], Capacity = long.Parse(ary[5]) };
                using (MD5 md5 = MD5.Create())
                {
                    a.Id = BitConverter.ToUInt32(md5.ComputeHash(Encoding.UTF8.GetBytes(a.LoginId)), 0).ToString("D10");
                }
                a.m_strDir = Path.Combine(strDataDir, "store", a.Id);
                a.Load();
                lst.Add(a);
            }
            return lst;
        }

        private void Load()
        {
            string strFile = Path.Combine(m_strDir, "tree.xml");
            if (File.Exists(strFile))
            {
                using (FileStream fs = File.OpenRead(strFile))
                {
                    Tree = (Tree)new XmlSerializer(typeof(Tree)).Deserialize(fs);
                }
                return;
            }
            Tree = new Tree();
            Add(new Node { Name = MY_FOLDER, Folder = true, FileType = "1" });
            Add(new Node { Name = AUTOBACKUP_FOLDER, Folder = true, FileType = "3" });
            Save();
        }

        public void Save()
        {
            Directory.CreateDirectory(m_strDir);
            string strFile = Path.Combine(m_strDir, "tree.xml");
            using (FileStream fs = File.Create(strFile + ".tmp"))
            {
                new XmlSerializer(typeof(Tree)).Serialize(fs, Tree);
            }
            File.Copy(strFile + ".tmp", strFile, true);
            File.Delete(strFile + ".tmp");
        }

        public Node Add(Node n)
        {
            n.Id = Guid.NewGuid().ToString("N");
            n.SaveTime = n.ModifiedTime = Now();
            Tree.Nodes.Add(n);
            return n;
        }

        public Node Find(string strId)
        {
            return Tree.Nodes.FirstOrDefault(n => n.Id == strId);
        }

        public Node Root(string strFileType)
        {
            return Tree.Nodes.First(n => n.ParentId == "" && n.FileType == strFileType);
        }

        public IEnumerable<Node> Children(string strId)
        {
            return Tree.Nodes.Where(n => n.ParentId == (strId ?? ""));
        }

        /// <summary>The node and everything under it, parents before children.</summary>
        public IEnumerable<Node> Subtree(Node n)
        {
            yield return n;
            foreach (Node c in Children(n.Id).ToList())
            {
                foreach (Node d in Subtree(c))
                {
                    yield return d;
                }
            }
        }

        /// <summary>"/My Folder/a/b.txt"</summary>
        public string PathOf(Node n)
        {
            string s = string.Empty;
            for (; n != null; n = Find(n.ParentId))
            {
                s = "/" + n.Name + s;
            }
            return s;
        }

        public bool IsUnder(Node n, string strAncestorId)
        {
            for (; n != null; n = Find(n.ParentId))
            {
                if (n.Id == strAncestorId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>Content of an upload (strDate null) or of an autobackup copy.</summary>
        public string BlobPath(Node n, string strDate)
        {
            return Path.Combine(m_strDir, "blobs", n.Id + (strDate == null ? string.Empty : "." + strDate));
        }

        public long UsedBytes()
        {
            string strDir = Path.Combine(m_strDir, "blobs");
            return Directory.Exists(strDir) ? new DirectoryInfo(strDir).GetFiles().Sum(f => f.Length) : 0;
        }

        public static string Now()
        {
            return DateTime.Now.ToString("yyyyMMddHHmmss");
        }
    }
}
