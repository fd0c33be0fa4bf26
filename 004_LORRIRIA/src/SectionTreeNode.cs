/*
 * Tree node that links a Section to its parent and children, with a string level and an integer
 * priority that starts at int.MinValue until a caller sets it. Parent and section are fixed by the
 * constructor, while the children list, priority and the public level_ field stay publicly
 * mutable.
 */
using System.Collections.Generic;

namespace LORRIRIA
{
    internal class SectionTreeNode
    {
        private SectionTreeNode parent_;
        private Section section_;
        public string level_;
        public List<SectionTreeNode> childSections = new List<SectionTreeNode>();
        public int priority = int.MinValue;

        public SectionTreeNode()
        {
        }

        public SectionTreeNode(List<SectionTreeNode> childs, SectionTreeNode parentNode, Section section, string level)
        {
            // A null list keeps the fresh empty one, so childSections is never null unless it is
            // reassigned.
            if (childs != null)
            {
                childSections = childs;
            }
            parent_ = parentNode;
            section_ = section;
            level_ = level;
        }

        public SectionTreeNode parent
        {
            get { return parent_; }
        }

        public Section section
        {
            get { return section_; }
        }

        public string level
        {
            get { return level_; }
        }
    }
}
