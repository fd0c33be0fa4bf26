// Stand-in for the Saxon.Api (.NET XSLT 2.0 / XPath 2.0) library: only the members 005_Publish calls.
// Documents and stylesheets are kept as bytes; compiling, transforming and XPath evaluation are
// handed to Debian's Java Saxon-HE (/usr/share/java/Saxon-HE.jar, package libsaxonhe-java).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace Saxon.Api
{
    public enum WhitespacePolicy { PreserveAll, StripAll }

    public class Processor
    {
        public DocumentBuilder NewDocumentBuilder() { return new DocumentBuilder(); }
        public XPathCompiler NewXPathCompiler() { return new XPathCompiler(); }
        public XsltCompiler NewXsltCompiler() { return new XsltCompiler(); }
    }

    public class XdmValue
    {
        internal string text;

        public override string ToString() { return text; }
    }

    public class XdmItem : XdmValue { }

    public class XdmNode : XdmItem
    {
        internal byte[] content;
        internal bool stripAll;
    }

    public class DocumentBuilder
    {
        private Uri baseUri;
        private WhitespacePolicy whitespacePolicy = WhitespacePolicy.PreserveAll;

        /// <summary>
        /// BaseUri is stored but never read: Build passes no base URI to Java. In Saxon it becomes
        /// the built document's base URI.
        /// </summary>
        public Uri BaseUri
        {
            get { return baseUri; }
            set { baseUri = value; }
        }

        public WhitespacePolicy WhitespacePolicy
        {
            get { return whitespacePolicy; }
            set { whitespacePolicy = value; }
        }

        public XdmNode Build(Stream input)
        {
            MemoryStream ms = new MemoryStream();
            input.CopyTo(ms);
            XdmNode node = new XdmNode();
            node.content = ms.ToArray();
            node.stripAll = whitespacePolicy == WhitespacePolicy.StripAll;

            // a document that is not well-formed fails here, as it would when parsed
            XmlDocument doc = new XmlDocument();
            doc.Load(new MemoryStream(node.content));
            return node;
        }
    }

    public class XPathCompiler
    {
        private List<string> declarations = new List<string>();

        public void DeclareNamespace(string prefix, string uri)
        {
            declarations.Add("declare namespace " + prefix + " = \"" + uri.Replace("\"", "\"\"") + "\";");
        }

        /// <summary>
        /// No check is made here. Saxon's XPathCompiler.Compile reports a syntax or static error at
        /// once, but here a bad expression fails only later, when Evaluate runs it through Java as
        /// an XQuery.
        /// </summary>
        public XPathExecutable Compile(string source)
        {
            return new XPathExecutable(string.Join("\n", declarations.ToArray()) + "\n" + source);
        }
    }

    public class XPathExecutable
    {
        private string query;

        internal XPathExecutable(string query) { this.query = query; }

        public XPathSelector Load() { return new XPathSelector(query); }
    }

    public class XPathSelector
    {
        private string query;
        private XdmItem contextItem;

        internal XPathSelector(string query) { this.query = query; }

        public XdmItem ContextItem
        {
            get { return contextItem; }
            set { contextItem = value; }
        }

        public XdmValue Evaluate()
        {
            XdmNode node = contextItem as XdmNode;
            using (JavaSaxon.WorkDir dir = new JavaSaxon.WorkDir())
            {
                string q = dir.Write("query.xq", Encoding.UTF8.GetBytes(query));
                string o = dir.PathOf("out.txt");
                List<string> args = new List<string>();
                args.Add("net.sf.saxon.Query");
                if (node != null)
                {
                    args.Add("-s:" + dir.Write("in.xml", node.content));
                    if (node.stripAll)
                        args.Add("-strip:all");
                }
                args.Add("-q:" + q);
                args.Add("-o:" + o);
                args.Add("!omit-xml-declaration=yes");
                JavaSaxon.Run(args);
                XdmValue result = new XdmValue();
                result.text = File.Exists(o) ? File.ReadAllText(o, Encoding.UTF8) : "";
                return result;
            }
        }
    }

    public class XsltCompiler
    {
        /// <summary>
        /// BaseUri is stored but never read. The stylesheet runs from a temporary copy, so relative
        /// xsl:include, xsl:import and document() hrefs resolve against that temporary folder. In
        /// Saxon they resolve against this URI.
        /// </summary>
        private Uri baseUri;

        public Uri BaseUri
        {
            get { return baseUri; }
            set { baseUri = value; }
        }

        public XsltExecutable Compile(Stream input)
        {
            MemoryStream ms = new MemoryStream();
            input.CopyTo(ms);
            byte[] stylesheet = ms.ToArray();

            // static errors are reported here, as the real compiler does
            using (JavaSaxon.WorkDir dir = new JavaSaxon.WorkDir())
            {
                List<string> args = new List<string>();
                args.Add("net.sf.saxon.Transform");
                args.Add("-xsl:" + dir.Write("style.xsl", stylesheet));
                args.Add("-nogo");
                JavaSaxon.Run(args);
            }
            return new XsltExecutable(stylesheet);
        }
    }

    public class XsltExecutable
    {
        private byte[] stylesheet;

        internal XsltExecutable(byte[] stylesheet) { this.stylesheet = stylesheet; }

        public XsltTransformer Load() { return new XsltTransformer(stylesheet); }
    }

    public class XsltTransformer
    {
        private byte[] stylesheet;
        private XdmNode initialContextNode;

        internal XsltTransformer(byte[] stylesheet) { this.stylesheet = stylesheet; }

        public XdmNode InitialContextNode
        {
            get { return initialContextNode; }
            set { initialContextNode = value; }
        }

        public void Run(Serializer destination)
        {
            using (JavaSaxon.WorkDir dir = new JavaSaxon.WorkDir())
            {
                string o = dir.PathOf("out.xml");
                List<string> args = new List<string>();
                args.Add("net.sf.saxon.Transform");
                args.Add("-s:" + dir.Write("in.xml", initialContextNode.content));
                if (initialContextNode.stripAll)
                    args.Add("-strip:all");
                args.Add("-xsl:" + dir.Write("style.xsl", stylesheet));
                args.Add("-o:" + o);
                JavaSaxon.Run(args);
                string result = File.Exists(o) ? File.ReadAllText(o, Encoding.UTF8) : "";
                destination.Write(result);
            }
        }
    }

    public class Serializer
    {
        private TextWriter writer;

        public void SetOutputWriter(TextWriter textWriter) { writer = textWriter; }

        internal void Write(string text)
        {
            writer.Write(text);
            writer.Flush();
        }
    }
}
