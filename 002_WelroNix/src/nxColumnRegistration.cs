using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

namespace WelroNix
{
    /// <summary>
    /// A helper to install/uninstall columns supported in WelroNix
    /// </summary>
    public static partial class nxColumnRegistration
    {
        /// <summary>
        /// Kept from the last call so that Uninstall can run with a null installer after an
        /// Install.
        /// </summary>
        static InstallContext ctx = null;

        /// <summary>
        /// Name of the configuration folder below the application directory.
        /// </summary>
        private static string AppConfig
        {
            get { return "config"; }
        }

        /// <summary>
        /// Name of the data folder below the user's application data directory.
        /// </summary>
        private static string AppData
        {
            get { return "data"; }
        }

        /// <summary>
        /// Install a custom column
        /// </summary>
        /// <param name="installer">
        /// Installer invoked this method (parent installer)
        /// </param>
        /// <param name="typ">
        /// Custom column
        /// </param>
        /// <param name="asm">
        /// Assemply of the customer column
        /// </param>
        /// <returns>
        /// True if install successfully
        /// </returns>
        public static bool InstallColumn ( Installer installer, Type typ, Assembly asm )
        {
            // keep the installer context
            ctx = installer.Context ;
            
            // global ini : applicationBase\ NextSuit.Columns.Column.config
            string cfg = Path.Combine ( Path.GetDirectoryName ( Application.ExecutablePath ), AppConfig );
            
            // create directory if it does not exist
            Directory.CreateDirectory ( cfg );
            
            // The shared file sits in the config folder next to the executable.
            cfg =  Path.Combine ( cfg, WelroNixColumnName ) ;

            //An assumption here is that both cfg and usercfg always be created at first,
            //as same as the windows registry (but it's not)
            if ( File.Exists ( cfg ) == false )
            {
                try
                {
                    // A file with only the root element is created; if that fails the error is
                    // swallowed, and doc.Load below then throws. WriteEndDocument needs the
                    // document started.
                    XmlTextWriter w = new XmlTextWriter(cfg,
                                                        System.Text.Encoding.Unicode );

                    w.WriteStartDocument ( );
                    w.WriteStartElement("customColumns");
                    w.WriteEndDocument ( );
                    w.Flush ( );
                    w.Close ( );
                }
                catch ( Exception )
                {
                }
            }

            // user ini : userAppDataPath\ NextSuit.Columns.Column.config
            string usercfg = Path.Combine ( Path.GetDirectoryName ( Application.UserAppDataPath ), AppData );
            
            // create directory if it does not exist
            Directory.CreateDirectory ( usercfg );
            
            usercfg = Path.Combine(usercfg, WelroNixColumnName);

            if ( File.Exists ( usercfg ) == false )
            {
                try
                {
                    XmlTextWriter w = new XmlTextWriter(usercfg,
                                                        System.Text.Encoding.Unicode );

                    w.WriteStartDocument ( );
                    w.WriteStartElement("customColumns");
                    w.WriteEndDocument ( );
                    w.Flush ( );
                    w.Close ( );
                }
                catch ( Exception )
                {
                }
            }
 
            Log ( "-------------------------------------------------" );
            Log ( "                   Create Env" );
            Log ( "-------------------------------------------------" );

            //install :cfg
            XmlDocument doc = new XmlDocument();
            // A type that is already registered returns false without touching the user file.
            doc.Load ( cfg );

            XmlElement root = doc.DocumentElement;
            foreach ( XmlElement e in root.SelectNodes("item"))
            {
            	// Entries are matched by the full assembly display name and the type name, so
            	// another version is added as a new entry.
            	if ( e.GetAttribute("Assembly") == asm.ToString ( ) && e.GetAttribute("XmlClass") == typ.ToString()
            	   )
            	{
            		//Already found inside, don't do anything
                    Log ( "The item '{0}' is already at '{1}/{2}'", typ.ToString(), Path.GetDirectoryName ( Application.ExecutablePath ), AppConfig );
                    Log ( "Uninstall first to refresh from new dll");
                    return false;
            	}
            }
            
            Log ( "Add to '{0}/{1}'", Path.GetDirectoryName ( Application.ExecutablePath ), AppConfig );

            //add new item
            // <item Name=Number Column Assembly=NextSuit, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null Class=WelroNix.nxNumberColumn XmlClass=WelroNix.nxNumberColumn>
            // If item already was at, dont do anything
            // Else, add one new in : Item | User | AppConfig
            
            XmlElement item = doc.CreateElement ( "item" );

            item.SetAttribute ( "Name", typ.ToString()  );
            item.SetAttribute ( "Assembly", asm.ToString ( ) );
            item.SetAttribute ( "Class", typ.FullName );
            item.SetAttribute ( "XmlClass", typ.ToString() );
                  
            root.AppendChild ( item );
            doc.Save ( cfg );

            //user config' : +item
            Log ( "Add to '{0}/{1}'", Path.GetDirectoryName ( Application.UserAppDataPath ), AppData);
            // The user file gets the item with no duplicate check, so repeated installs may add
            // copies.
            XmlDocument userdoc = new XmlDocument();
            userdoc.Load ( usercfg );

            //add an item
            XmlElement useritem = userdoc.CreateElement("item");

            useritem.SetAttribute ( "Name", typ.ToString()  );
            useritem.SetAttribute ( "Assembly", asm.ToString ( ) );
            useritem.SetAttribute ( "Class", typ.FullName );
            useritem.SetAttribute ( "XmlClass", typ.ToString() );

            userdoc.DocumentElement.AppendChild ( useritem );
            userdoc.Save ( usercfg );

            Log ( "-------------------------------------------------" );
            return true;
        }

        /// <summary>
        /// Get current installed columns
        /// </summary>
        /// <returns>
        /// Column
        /// </returns>
        public static Dictionary<String, String> ListRegisteredColumns ()
        {
        	//An assumption here is that both cfg and usercfg always be   created at first,
            //as same as the windows registry (but it's not)
            //No resource here, gotta reload as always
            string cfg = Path.Combine ( Path.GetDirectoryName ( Application.ExecutablePath ), AppConfig );
            cfg =  Path.Combine ( cfg, WelroNixColumnName ) ;
            
            string usercfg = Path.Combine ( Path.GetDirectoryName ( Application.UserAppDataPath ), AppData );
            usercfg = Path.Combine(usercfg, WelroNixColumnName);
            
            XmlDocument systemdoc;
           	XmlDocument userdoc = new XmlDocument();
            
        	// When only one file exists, that file alone supplies the list.
        	if ( File.Exists ( cfg ) == false
        	                           || File.Exists ( usercfg ) == false)
            {
            	if (File.Exists(cfg))
            	{
            		systemdoc = new XmlDocument();
            		systemdoc.Load ( cfg );
            		userdoc = null;
            	}
            	else if (File.Exists(usercfg))
            	{
            		userdoc.Load (usercfg); 
            		systemdoc = null;
            	}else
            	{
            		//Nothing was exist, just do nothing
            		systemdoc = null ;
            		userdoc = null;
            	}
            	
            }else
            {
            	
	            systemdoc = new XmlDocument();
	            systemdoc.Load ( cfg );
	            
	            userdoc.Load ( usercfg );
            }
          
            Dictionary<String , string> colDict = new Dictionary<String ,string >();

            //PItem : Parent System Item, PUItem : Parent User Item
            XmlElement pSItem = null, pUItem = null ;

            //sItem : System Item | uItem : User Item
           
            //The prefer way to fetch column list is that : asm is exist,
            //Compare them to your's,if nessesary, update to newest.
            if ( systemdoc != null)
            	pSItem = systemdoc.DocumentElement;
            if (userdoc != null)
            	pUItem = userdoc.DocumentElement;
            
            if (pUItem == null)
            {
            	if (pSItem == null)
            	{ 
            		// This repeats the outer null check, so it always returns the empty
            		// dictionary.
            		if (pSItem == null){
            		    // both can be null, did nothing here
            			return colDict;
            		}
            	}
            	else{
            		// The return sits inside the else after the loop, so it runs once all shared
            		// items are added.
            		foreach( XmlElement sItem in pSItem.SelectNodes("item"))
            			colDict[sItem.GetAttribute("XmlClass")] = 
                                                              sItem.GetAttribute("Assembly");return colDict;
            	}
            }
            else if (pSItem == null)
            {
            	foreach( XmlElement uItem in pUItem.SelectNodes("item"))
            			colDict[uItem.GetAttribute("XmlClass")] = 
                                                              uItem.GetAttribute("Assembly");
            	return colDict;
            }
            
            // Now both of them are not null
            bool hadAdded = false;
            // Both files exist: a matching entry newer in the user file gives its assembly, and when
            // the user entry is older the shared list is returned as it is.
            foreach( XmlElement uItem in pUItem.SelectNodes("item"))
            {
            	foreach( XmlElement sItem in pSItem.SelectNodes("item"))
            	{
            		hadAdded = false ;
	            	// When they have this column already
            		if (sItem.GetAttribute("XmlClass") == uItem.GetAttribute("XmlClass"))
            		{
            			// Check if 2 column's version is NOT equal
            			if (sItem.GetAttribute("Assembly") != uItem.GetAttribute("Assembly"))
            			{
            				// compare!
            				if ( LaterVersion ( uItem.GetAttribute ( "Assembly" ),
	                   						      sItem.GetAttribute ( "Assembly" ) ) )
		            		colDict[sItem.GetAttribute ( "XmlClass" )] = uItem.GetAttribute ( "Assembly" );
        		    		// user cfg are OLDER -> Update it
            		    	else
            		    	{
            		    		// remove all old items
    		        			for (int i = 0; i < pUItem.SelectNodes("item").Count ; i ++)
        		    				pUItem.RemoveChild(pUItem.SelectNodes("item")[i]);
        		    			// Removing children while indexing a live node list skips every
        		    			// other item; RemoveAll then clears the rest, attributes included.
        		    			// The document is never saved, so the file does not change.
        		    			pUItem.RemoveAll ();
        		    			
            		    		// just update user's cfg
            		    		foreach( XmlElement _sItem in pSItem.SelectNodes("item"))
            						colDict[_sItem.GetAttribute("XmlClass")] = 
                                                              _sItem.GetAttribute("Assembly");
            		    		return colDict;
            		    	}
            			}
            			else
            			{
            				// when they are equal, just add out 1 column to the collection
            				colDict[sItem.GetAttribute ( "XmlClass" )] = sItem.GetAttribute ( "Assembly" );
            			}
            		}
            		else
            		{
            			//When they don't , just add items in global config into this collection
            			if (hadAdded == false && !colDict.ContainsKey(sItem.GetAttribute("XmlClass")))
            			{
	            			// Every shared entry that does not match is added, once, so it does not
	            			// take the place of a newer user entry matched before.
	            			colDict[sItem.GetAttribute("XmlClass")] = 
    	                                                         sItem.GetAttribute("Assembly");
    	            		hadAdded = true;
	            		}
            		}
            	}
            	
            }
            return colDict;
        }
        
        /// <summary>
        /// Un-install a custom column
        /// </summary>
        /// <param name="installer">
        /// Installer invoked this method (parent installer)
        /// </param>
        /// <param name="typ">
        /// Type of column
        /// </param>
        /// <param name="asm">
        /// Assembly of column
        /// </param>
        /// <returns>
        /// True if uninstall successfully
        /// </returns>
        public static bool UninstallColumn ( Installer installer, Type typ, Assembly asm )
        {	
            if ( installer != null )
                ctx = installer.Context ;

        	// global ini : applicationBase\ NextSuit.Columns.Column.config
            string cfg = Path.Combine ( Path.GetDirectoryName ( Application.ExecutablePath ), AppConfig );
            cfg =  Path.Combine ( cfg, WelroNixColumnName ) ;
             
            // cfg = applicationBase\Config\NextSuit.Columns.Column.config
            // usercfg = userAppDataPath\data\NextSuit.Columns.Column.config
            // user ini : userAppDataPath\ NextSuit.Columns.Column.config
            string usercfg = Path.Combine ( Path.GetDirectoryName ( Application.UserAppDataPath ), AppData );
            
            // create directory if it does not exist
            Directory.CreateDirectory ( usercfg );
            
            usercfg = Path.Combine(usercfg, WelroNixColumnName);
            
            // When neither file exists, the paths fall back to ones relative to the current
            // directory.
            if (File.Exists(cfg) == false && File.Exists(usercfg) == false)
            {
            	cfg = Path.Combine ( string.Empty, AppConfig );
            	cfg = Path.Combine(cfg, WelroNixColumnName);
            	
            	usercfg = Path.Combine(string.Empty, AppData);
            	usercfg = Path.Combine(usercfg, WelroNixColumnName);
            }
            // The whole per-user file is deleted, not just this column's entry.
            if (File.Exists(usercfg))
            	File.Delete(usercfg);
            
            if (File.Exists(cfg) == false)
            	return true;

            // ctx must already be set, either by this installer or by an earlier call.
            if ( ctx.IsParameterTrue ( "for maintenance" ) )
            {
                if ( ctx.IsParameterTrue ( "remove only" ) )
                {
                    Log ( "remove only" );
                    return false;
                }
                
                if (ctx.IsParameterTrue ( "all colums" ) )
                {
                    
                    XmlDocument doc = new XmlDocument();
                    doc.Load ( cfg );

                    XmlElement root = doc.DocumentElement;
                    // The XPath is built from the assembly and type names, so a quote in either
                    // breaks the query.
                    root = ( XmlElement ) root.SelectSingleNode("item" +   "[@Assembly='" + asm.ToString ( ) +
                                                               	                "' and @XmlClass='" + typ.ToString() + "']");
                    
                    if(root != null)
                    {
                        Log ( "Removing '{0}' from '{1}'",
                                                         asm.GetName ( ).Name  + ", " +
            	                                                        asm.GetName().Version.ToString()
                                                         , cfg );

                        root.ParentNode.RemoveChild ( root );
                        doc.Save ( cfg );
                        
                    }
                    else
                    {
                         Log ( "Asm '{0}' not in registry '{1}'",
                                                         asm.GetName ( ).Name  + ", " +
            	                                                        asm.GetName().Version.ToString()
                                                         , cfg);
                    }

                    return true;
                }
                
                if (ctx.IsParameterTrue ( "upgrade colums" ) )
                {
                    Assembly assembly = Assembly.GetAssembly ( typ );
                    
                    String name = assembly.GetName().Name  ;
                    String version = assembly.GetName().Version.ToString();
                    
                    //user config' : -item
                    Log ( "Remove items from '{0}/{1}'", Path.GetDirectoryName ( Application.UserAppDataPath ), AppData + name  );

                    XmlDocument doc = new XmlDocument();
                    doc.Load ( cfg );

                    XmlElement root = doc.DocumentElement;
                    
                    // RemoveAll only clears each matching item's attributes and children, so empty
                    // item elements stay in the file.
                    foreach (XmlElement e in root.SelectNodes ("item" +
                                                //Find item that same as Xml Node
                                                "[starts-with(@Assembly,'" + name  + ", Version=" +   version + "')]"))
                       e.RemoveAll ();
                 
                    doc.Save  ( cfg );
                    
                    return true;
                     
                }
                
                Log ( "unknown modify options :" );
                foreach ( DictionaryEntry en in ctx.Parameters )
                {
                    Log ( "[{0}] = [{1}]", en.Key, en.Value );
                }
                return false;
            }
            
            // NameVersionCulture and Global come from other parts of the library.
            Log ( "[{0}] --> [{1}]", typ.ToString(), asm.NameVersionCulture ( ) );
            if ( Global.RuntimeVersion.StartsWith ( "2" ) )
            {
                Log ( "skipping (not supported on 2005.x)" );
                return true;
            }
            
            //user config' : -item
            Log ( "Remove items from '{0}/{1}'", Path.GetDirectoryName ( Application.UserAppDataPath ), AppData );

            XmlDocument doc2 = new XmlDocument();
            doc2.Load ( cfg );

            XmlElement root2 = doc2.DocumentElement;
            
            // Ordinary uninstall matches entries by Name only, so every assembly version of the
            // type is caught, but only the first match is removed.
            root2 =  (XmlElement)root2.SelectSingleNode("item" +
                                            "[@Name='" + typ.ToString() + "']");
            if ( root2 != null)
            {
            	root2.ParentNode.RemoveChild ( root2 );
            	doc2.Save ( cfg);
           	}

            return true;
        }

        /// <summary>
        /// Log to log file
        /// </summary>
        static void Log ( )
        {
            Log ( "" );
        }
        
        /// <summary>
        /// Log to log file
        /// </summary>
        static void Log ( string msg )
        {
            Debug.WriteLine ( msg );
            Console.WriteLine ( msg );
        }
        
        /// <summary>
        /// Log formatted text to log file
        /// </summary>
        static void Log ( string format, params object [ ] arg )
        {
            Debug.WriteLine ( format, arg );
            Console.WriteLine ( format, arg );
        }
    }
}
