/*
 * A named tree node with a path, a list of children and a parent link, marked Serializable.
 * Children are found and removed by exact nodename comparison.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DalraLix
{
  [Serializable]
  class tNodeClass
  {
    string m_nodename;
    string m_nodepath;
    List <tNodeClass> m_children;
    tNodeClass m_parent;
    
    public tNodeClass()
      {
	m_children = new List<tNodeClass>();
	m_nodename = "";
	m_nodepath = "";
	m_parent = null;
      }
    internal string nodename
    {
      get
	{
	  return m_nodename;
	}
      set
	{
	  m_nodename = value;
	}
    }
    internal string nodepath
    {
      get
	{
	  return m_nodepath;
	}
      set
	{
	  m_nodepath = value;
	}
    }
    internal List<tNodeClass> children
    {
      get
	{
	  return m_children;
	}
      set
	{
	  m_children = value;
	}
    }
    internal tNodeClass parent
    {
      get
	{
	  return m_parent;
	}
      set
	{
	  m_parent = value;
	}
    }

    /// <summary>
    /// Appends the node without setting its parent or checking for an existing child with the same
    /// name, so names can repeat.
    /// </summary>
    internal void addNode(tNodeClass newnode)
    {
      children.Add(newnode);
    }
    /// <summary>
    /// Returns the index of the first child whose name compares equal, or -1 when none matches,
    /// including when there are no children.
    /// </summary>
    internal int findNode(tNodeClass tnode)
    {
      for (int i = 0; i < children.Count(); i++)
	{
	  if (children[i].nodename.CompareTo(tnode.nodename) == 0)
	    {
	      return i;
	    }
	}
      return -1;
    }

    /// <summary>
    /// Removes only the first child with a matching name and does nothing when none matches.
    /// </summary>
    private void deleteNode(tNodeClass delNode)
    {
      for (int i = 0; i < children.Count(); i++)
	{
	  if (children[i].nodename.CompareTo(delNode.nodename) == 0)
	    {
	      children.RemoveAt(i);
	      return;
	    }
	}
    }
  }
}
