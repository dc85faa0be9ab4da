using System;
using System.Collections.Generic;
using System.Text;

using System.Collections.Specialized;
using System.Web;

namespace Acme.EFExample
{
    #region URL class
    /// <summary>
    /// Holds a URL as a page plus an ordered list of parameters that can be edited and turned back
    /// into a string.
    /// </summary>
    public class URL : ICloneable
    {
        /// <summary>
        /// The page of a URL.
        /// </summary>
        protected string _page = "";

        /// <summary>
        /// The parameters of a URL.
        /// </summary>
        protected URLParameterCollection _parameters = new URLParameterCollection();

        /// <summary>
        /// Default constructs
        /// </summary>
        public URL()
        {
        }

        /// <summary>
        ///  Parse a url and add it to our own object store
        /// </summary>
        public URL(string url)
            : this()
        {
            string[] pageParts = url.Split(new char[] { '?' }, 2);
            _page = pageParts[0];

            // Without a '?' the whole string is the page and no parameters are added.
            if (pageParts.Length >= 2)
            {
                // Parse parameters
                NameValueCollection values = HttpUtility.ParseQueryString(pageParts[1], Encoding.UTF8);
                // ParseQueryString decodes the values and merges repeated names, so "?a=1&a=2"
                // becomes one parameter a with the value "1,2". A bare token such as "?x" comes
                // back under a null key.
                string[] keys = values.AllKeys;

                foreach (string key in keys)
                {
                    Parameters.Add(new URLParameter(key, values[key]));
                }
            }
        }

        /// <summary>
        /// The page of the URL. For example: default.aspx
        /// </summary>
        public virtual string Page
        {
            get
            {
                return _page;
            }
            set
            {
                _page = value;
            }
        }

        /// <summary>
        /// The parameters of the URL. Example : ?id=1&color=0 are the parameters.
        /// </summary>
        public virtual URLParameterCollection Parameters
        {
            get
            {
                return _parameters;
            }
        }

        public string GetURL()
        {
            return ToString();
        }

        /// <summary>
        /// Reproduces a url string.
        /// </summary>
        public override string ToString()
        {
            string url = Page;

            if (Parameters.Count > 0)
            {
                url += "?";

                // Names and values are encoded again, and a parameter without a name (a bare token)
                // is written as its value alone.
                foreach (URLParameter param in Parameters)
                    url += (param.Name == null ? "" : HttpUtility.UrlEncode(param.Name) + "=") + HttpUtility.UrlEncode(param.Value) + "&";
            }
            // This drops the '&' left after the last parameter, so "p.aspx?a=1&b=2&" becomes
            // "p.aspx?a=1&b=2".
            if (url.EndsWith("&")) url = url.Substring(0, url.Length - 1);
            return url;
        }
        public virtual object Clone()
        {
            // The copy gets the same URLParameter objects, so setting a Value through the clone
            // also changes this URL. Adding or removing parameters on the clone does not.
            URL url = new URL();
            // Page:
            url.Page = Page;

            // Parameters:
            url.Parameters.AddRange(Parameters);
            
            return url;
        }

    }
    #endregion
    
    #region PagingURL class
    /// <summary>
    /// Keeps the page offset in "po" and the records per page in "rpp" within the query string.
    /// </summary>
    public class PagingURL : URL
    {
        /// <summary>
        /// A default construct.
        /// </summary>
        public PagingURL()
        {
        }

        /// <summary>
        /// A non-default construct
        /// </summary>
        public PagingURL(string url)
            : base(url)
        {
        }

        public int PageOffset
        {
            get
            {
                int po;
                // When parsing fails, po is left at 0 and then raised to 1. So "po=abc", "po=0"
                // and "po=-3" all read as page 1.
                int.TryParse(Parameters.GetValue("po", "1"), out po);
                if (po < 1) po = 1;
                return po;
            }
            set
            {
                // The value is stored as given. Setting 0 writes "po=0", but the getter still
                // reads 1.
                Parameters.SetValue("po", value.ToString());
            }
        }
        public int RecordsPerPage
        {
            get
            {
                int rpp;
                int.TryParse(Parameters.GetValue("rpp", "10"), out rpp);
                // A missing, unparsable, zero or negative value reads as 10 records per page.
                if (rpp < 1) rpp = 10;
                return rpp;
            }
            set
            {
                Parameters.SetValue("rpp", value.ToString());
            }
        }
        public override object Clone()
        {
            PagingURL newURL = new PagingURL();

            // Page :
            newURL.Page = Page;

            // Parameters :
            foreach (URLParameter p in Parameters)
            {
                // Each parameter is copied, so editing a value on the clone leaves this URL
                // unchanged.
                newURL.Parameters.Add(new URLParameter(p.Name, p.Value));
            }

            return newURL;
        }
    }
    #endregion

    #region Parameter Collection
        /// <summary>
        /// Parameter names are matched without regard to case, and the first match in list order
        /// wins.
        /// </summary>
        public class URLParameterCollection : List<URLParameter>
        {
            public URLParameter this[string name]
            {
                get
                {
                    foreach (URLParameter p in this)
                    {
                        if (string.Compare(p.Name, name, true) == 0)
                        {
                            return p;
                        }
                    }
                    return null;
                }
            }

            public bool Contains(string name)
            {
                foreach (URLParameter p in this)
                {
                    if (string.Compare(p.Name, name, true) == 0)
                    {
                        return true;
                    }
                }
                return false;
            }

            public void Remove(string name)
            {
                int i = 0;
                foreach (URLParameter p in this)
                {
                    if (string.Compare(p.Name, name, true) == 0)
                    {
                        // The method returns right after RemoveAt, so the list is not enumerated
                        // after it has changed. Only the first matching parameter is removed.
                        RemoveAt(i);
                        return;
                    }
                    i++;
                }
            }

            public void SetValue(string name, string value)
            {
                // A null or empty name is ignored, so nothing is added or changed.
                if (name == null || name == "")
                    return;

                // A null or empty value removes the parameter instead of storing an empty one.
                if (value == null || value == "")
                {
                    if (Contains(name))
                        Remove(name);

                    return;
                }

                // An existing parameter keeps its position and original name casing; a new one is
                // appended at the end.
                if (Contains(name))
                    this[name].Value = value;
                else
                    Add(new URLParameter(name, value));
            }
            public string GetValue(string name)
            {
                return GetValue(name, "");
            }

            public string GetValue(string name, string defaultValue)
            {
                // A null or empty name always yields the default, as does a name that is not
                // present.
                if (name == null || name == "")
                    return defaultValue;

                if (Contains(name))
                    return this[name].Value;
                else return defaultValue;
            }
        }
    #endregion
    
    #region Parameter class
    /// <summary>
    /// Represents a url parameter (ex: page=12)
    /// </summary>
    public class URLParameter
    {
        /// <summary>
        /// The name of the parameter (ex: page)
        /// </summary>
        protected string _name = "";
        /// <summary>
        /// The value of the parameter (ex: 12)
        /// </summary>
        protected string _value = "";

        /// <summary>
        /// A constructor that builds a new URL parameter with a given name and value.
        /// </summary>
        public URLParameter(string name, string value)
        {
            _name = name;
            _value = value;
        }
        
        /// <summary>
        /// The name of the URL parameter. (Ex: ?x=0, 'x' is the name)
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// The value of the URL parameter. (Ex: ?x=0, 0 is the value)
        /// </summary>
        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }
    }
    #endregion
}
