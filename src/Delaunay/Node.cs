using System.Collections;
using System.Collections.Generic;

namespace Delaunay
{
	public class Node {

		public Node parent;
		public int treeSize;

		/// <summary>
		/// Static, so one stack is shared by every Node.
		/// </summary>
		public static Stack<Node> pool = new Stack<Node> ();
	}
}
