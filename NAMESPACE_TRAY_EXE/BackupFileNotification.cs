/*
 * Watches a source folder tree and turns file events into a queue of paths to back up. StartBackup
 * sets up a FileSystemWatcher whose Changed, Created and Renamed handlers only push the event args
 * onto three separate queues. Three worker threads, started by the constructor, poll those queues
 * every 500 ms and filter by leading character, excluded folder text and extension. They enqueue
 * the remaining full paths on G_QUEUE. The rename worker also renames matching folders in the sync
 * and version mirror trees, and the shared terminator flag ends all three loops.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Threading;
using Microsoft.VisualBasic;

namespace NAMESPACE_TRAY_EXE
{
	public class BackupFileNotification
	{
		
		/// <summary>
		/// Root of the watched tree; in rename handling its text is replaced by the mirror roots to
		/// locate backup folders.
		/// </summary>
		private string G_SOURCE;
		private string G_TARGET;
		private string G_TAPPEND;
		
		private string G_FILTER ;
		/// <summary>
		/// Mirror roots built from target and append, e.g. target "D:" and append "_a" give
		/// "D:\#backupx\#sync\#sync_a".
		/// </summary>
		private string G_TARGETSYNC;
		private string G_TARGETVER;
		
		/// <summary>
		/// Substrings tested case-insensitively against a file's folder path; any hit skips the
		/// file.
		/// </summary>
		private string[] G_EXCEPTLIST;
		
		public FileSystemWatcher G_FILEWATCHER;
		public bool G_RETURN = false;
		
		/// <summary>
		/// Written under the G_QUEUE lock on each enqueue; the time is in whole seconds.
		/// </summary>
		private string g_lastfile = "" ;
		private long g_lasttime = 0;
		
		
		private int g_tempInt;
		
		/// <summary>
		/// Raw event args, one queue per watcher event type, each locked on itself; G_QUEUE
		/// receives the filtered full paths.
		/// </summary>
		public Queue G_CreateQUEUE = new Queue();
		public Queue G_ChangeQUEUE = new Queue();
		public Queue G_RenameQUEUE = new Queue();
		public Queue G_QUEUE = new Queue();
		public Queue G_QUEUE_TEMP = new Queue();		
		
		private Thread createthread;
		private Thread changethread;
		private Thread renamethread;
		
		public bool check = false;
		/// <summary>
		/// Polled by every worker loop; once true, each thread exits after its current pass.
		/// </summary>
		public bool terminator = false;
		
		/// <summary>
		/// The workers start at once and poll empty queues until StartBackup attaches a watcher.
		/// </summary>
		public BackupFileNotification()
		{
			createthread = new Thread(new ThreadStart(startCreatedThread));
		  	createthread.Start();		  
		  
		  	changethread = new Thread(new ThreadStart(startChangedThread));
		    changethread.Start();		  
		  
		    renamethread = new Thread(new ThreadStart(startRenamedThread));
		    renamethread.Start();						
		}
		
        ~BackupFileNotification()
        {
        	terminator = true;
        }
		
        /// <summary>
        /// Rebuilds the mirror roots with the current G_TAPPEND; the watcher and source are left
        /// unchanged.
        /// </summary>
        public void ChangeTargetDrive(string tTarget)
        {        	
        	
        	G_TARGET = tTarget;
        	G_TARGETSYNC = tTarget + "\\#backupx\\#sync\\#sync" + G_TAPPEND ;
        	G_TARGETVER  = tTarget + "\\#backupx\\#sync\\#version" + G_TAPPEND ;
        }
        
        
		public void StartBackup(string tSource,string tTarget,string tAppend,string tFilter,string[] tExceptFolder)
		{							
			// "NONE" for either path disables backup, leaving the watcher and all settings
			// unassigned.
			if(tSource == "NONE" || tTarget == "NONE")
			{	
				return ;	
			}
			G_SOURCE = tSource;		
			G_TARGET = tTarget;
			G_TAPPEND = tAppend;
			
        	G_TARGETSYNC = tTarget + "\\#backupx\\#sync\\#sync" + G_TAPPEND ;
        	G_TARGETVER  = tTarget + "\\#backupx\\#sync\\#version" + G_TAPPEND ;
			
			// Wrapping the list in semicolons makes it look like ";doc;xls;". The extension test
			// below searches it for ";doc;", so only a whole entry matches.
			G_FILTER = ";" + tFilter + ";";												
			G_EXCEPTLIST = tExceptFolder;							
			
			G_FILEWATCHER = new FileSystemWatcher();
			G_FILEWATCHER.Path = G_SOURCE+"\\";			
			G_FILEWATCHER.IncludeSubdirectories = true;
			G_FILEWATCHER.Filter = "*.*";
			// LastWrite produces Changed events for content writes, while FileName and
			// DirectoryName produce Created and Renamed events for files and folders.
			G_FILEWATCHER.NotifyFilter = NotifyFilters.FileName|
										 NotifyFilters.DirectoryName|
									     NotifyFilters.LastWrite;
			G_FILEWATCHER.Changed += new System.IO.FileSystemEventHandler(OnChanged);
			G_FILEWATCHER.Created += new System.IO.FileSystemEventHandler(OnCreated);
			G_FILEWATCHER.Renamed += new System.IO.RenamedEventHandler(OnRenamed);
			
			G_FILEWATCHER.EnableRaisingEvents = true;
		
		}
		
		public void StopBackup()
		{
			// The worker threads end on their next pass.
			terminator = true;
			G_FILEWATCHER.EnableRaisingEvents = false;
			G_FILEWATCHER.Dispose();
		}
		
		/// <summary>
		/// Runs on the watcher's callback thread and only queues the event, so all file checks
		/// happen on the worker thread; G_RETURN discards events.
		/// </summary>
		private void OnChanged(object sender, System.IO.FileSystemEventArgs e)
		{	
		    if(G_RETURN)
		    {
		    	return ;
		    }

		    lock( G_ChangeQUEUE )
		    {
		    	G_ChangeQUEUE.Enqueue(e);
		    }

			return ;		    
		}

	    private  void startChangedThread()
		{			    		
		    // G_RETURN is read once, before the loop, so setting it later does not stop this
		    // thread.
		    if(G_RETURN)
		    {
		    	return ;
		    }	
		    
		    FileSystemEventArgs e = null;			       
		          
			String FilePath="";
			// Each worker thread keeps its own name, folder and extension text.
			string tempText = "";
			
			int tempIndex;						
				
		    while(!terminator)
		    {

			    // Count is read outside the lock; only this thread dequeues, so a non-zero count
			    // still holds at the Dequeue below.
			    if(G_ChangeQUEUE.Count == 0)
			    {
			    	Thread.Sleep(500);
			    	continue ;
			    }
			    
		    
			    e = null;
			    lock(G_ChangeQUEUE)
			    {	
			     	e = (FileSystemEventArgs) G_ChangeQUEUE.Dequeue();
			    }
			    
			    try{
				
				//if Directory check
				if(Directory.Exists(e.FullPath))
				{					
		           	continue ;
			    }
								
			    FilePath = e.FullPath;
			    try {

					tempText = Path.GetFileName(FilePath);			
					// IndexOf == 0 means the name begins with that character, e.g. "~$report.doc"
					// is skipped.
					if(tempText.IndexOf("~") == 0 || 
			           tempText.IndexOf("{") == 0 || 
			           tempText.IndexOf("$") == 0 || 
			           tempText.IndexOf("!") == 0 || 
			           tempText.IndexOf("#") == 0 )
					{
						continue;
					}
			    
			    	tempIndex = -1;
			    
				   	tempText = Path.GetDirectoryName(FilePath);
				   
				    // Matching is by substring on the folder path, e.g. entry "temp" skips
				    // "C:\src\Temp\a.doc" and also "C:\src\attempt\a.doc".
				    foreach( string tempstr in G_EXCEPTLIST )
				    {
				   		tempIndex = tempText.IndexOf(tempstr,System.StringComparison.OrdinalIgnoreCase);
				   		if (tempIndex >= 0) break;
				   	}
				   	if (tempIndex >= 0)
				   	{
				   		continue;
				   	}
				   
				   	
				   	tempText = Path.GetExtension(FilePath) ;
				   	// ".doc" becomes "doc"; a file without an extension gives "" and fails the
				   	// Length test.
				   	tempText = tempText.Replace(".","");
				   	// With filter ";doc;xls;" the search text ";DOC;" matches, ignoring case,
				   	// while ";do;" does not.
				   	if( tempText.Length > 0 && G_FILTER.IndexOf(";" + tempText + ";",System.StringComparison.OrdinalIgnoreCase) != -1)
				   	{   	
					    AppLog.Instance().setLogLine( "OnChange: " + e.FullPath );
					    	
				    	// Holding the G_QUEUE lock keeps the enqueue and the last file and time
				    	// updates together across the three workers.
				    	lock( G_QUEUE )
					    {		   			   					   				
					  		G_QUEUE.Enqueue(e.FullPath);
					    	g_lastfile = e.FullPath;
					    	g_lasttime = System.DateTime.Now.Ticks / TimeSpan.TicksPerSecond; 
				  		}
				    }
			    }
			    catch(Exception ex)
			    {
			    	AppLog.Instance().setLogLine( ex.Message ) ;
			    }
								
			    }
			    catch( Exception ex )
			    {	
			    	AppLog.Instance().setLogLine( ex.Message ) ;
			    }
			   
			}
		    
		    return ;
	
		}

		private void OnCreated(object sender, System.IO.FileSystemEventArgs e)
		{
		    if(G_RETURN)
		    {
		    	return ;
		    }			

		    lock( G_CreateQUEUE )
		    {	
		    	G_CreateQUEUE.Enqueue(e);
	    	}		    
		    	
		    return ;
		}
		
		private void startCreatedThread()
		{					
			
		    FileSystemEventArgs e = null;	
		    
			String FilePath="";
			string tempText = "";
			
			int tempIndex;				
				
		    while(!terminator)
		    {

			    if(G_CreateQUEUE.Count == 0 )
			    {			    	
			    	Thread.Sleep(500);
			    	continue ;		    
		    	}
		    
		    	 		    
			    e = null;
			    lock(G_CreateQUEUE)
			    {	
			     	e = (FileSystemEventArgs) G_CreateQUEUE.Dequeue();
			    }
			
			    try{
			
			    
			    //if Directory check
			    if(Directory.Exists(e.FullPath))
			    {
					// Created folders add nothing to G_QUEUE.
					tempIndex = 0;
	
				    foreach( string tempstr in G_EXCEPTLIST )
				    {
				   		tempIndex = e.FullPath.IndexOf(tempstr,System.StringComparison.OrdinalIgnoreCase);
				   	}									
			    }
			    else
			    {			    			    				    	
			    	FilePath = e.FullPath;
			    	try {

				   	tempText = Path.GetFileName(FilePath);			
				   	if(tempText.IndexOf("~") == 0 || 
				           tempText.IndexOf("{") == 0 || 
				           tempText.IndexOf("$") == 0 || 
				           tempText.IndexOf("!") == 0 || 
				           tempText.IndexOf("#") == 0 )
					{
						// This continue skips to the next queued event; the surrounding try blocks
						// do not stop it.
						continue;
					}			   

				   	tempIndex = -1;

				   	tempText = Path.GetDirectoryName(FilePath);				   	
				    foreach( string tempstr in G_EXCEPTLIST )
				    {
				     	tempIndex = tempText.IndexOf(tempstr,System.StringComparison.OrdinalIgnoreCase);
				     	if (tempIndex >= 0) break;
			   	    }
			   	    if (tempIndex >= 0)
			   	    {
			   	    	continue;
			   	    }
				   	
				   	tempText = Path.GetExtension(FilePath) ;			
				   	tempText = tempText.Replace(".","");				   	
				   	
				    if(tempText.Length > 0 && G_FILTER.IndexOf(";" + tempText + ";",System.StringComparison.OrdinalIgnoreCase) != -1)
					{
					    AppLog.Instance().setLogLine( "OnCreated : " + e.FullPath );
				    	lock( G_QUEUE )
					    {				   					   				
						  	// FilePath equals e.FullPath here, so the queued value matches the
						  	// other workers.
						  	G_QUEUE.Enqueue(FilePath);
				 	    	g_lastfile = e.FullPath;
						   	g_lasttime = System.DateTime.Now.Ticks / TimeSpan.TicksPerSecond; 
				  		}
				    }
			    	}
			    	catch(Exception ex)
			    	{
			    		AppLog.Instance().setLogLine( ex.Message ) ;
			    	}

			    }
			    }
			    catch( Exception ex )
			    {			    	
			    	AppLog.Instance().setLogLine( ex.Message ) ;
			    }
			}
		    
		    return ;
	
		}
		
		
		
		private void OnRenamed(object sender, System.IO.RenamedEventArgs e)
		{			
		    if(G_RETURN)
		    {
		    	return ;
		    }			

		    lock( G_RenameQUEUE )
		    {
		    	G_RenameQUEUE.Enqueue(e);
		    }
		    
		    return ;
		}		

		
		private void startRenamedThread()
		{				
			if(G_RETURN)
			{
				return ;
			}
			
		    RenamedEventArgs e = null;	
		    
		    String oldbackupPath;		    
		    String newbackupPath;		    
		    
			String FilePath = "";
			string tempText = "";
				
			int tempIndex;								
			
		    while(!terminator)
		    {

				// Monitor is used directly so the lock can be released before sleeping, while the
				// Dequeue below still happens inside it.
				Monitor.Enter(G_RenameQUEUE);		    	
			    if(G_RenameQUEUE.Count == 0 )
			    {
			    	Monitor.Exit(G_RenameQUEUE);
			    			    	
			    	Thread.Sleep(500);
			    		    	
			    	continue ;
			    }
		    
		    	e = null;
		     	e = (RenamedEventArgs) G_RenameQUEUE.Dequeue();
			    Monitor.Exit(G_RenameQUEUE);
			    
			    try {
			    
			    //if Directory check
			    if(Directory.Exists(e.FullPath))
			    {
			          	// Backup Process 			          		
				    	oldbackupPath = e.OldFullPath.Replace(G_SOURCE,G_TARGETSYNC);
				    	// Replace swaps every occurrence of the source text, e.g. source "C:\src"
				    	// with "C:\src\A" renamed to "C:\src\B" moves "<sync>\A" to "<sync>\B".
				    	newbackupPath = e.FullPath.Replace(G_SOURCE,G_TARGETSYNC);
				    	
				    	// A folder with no mirror copy yet is left alone.
				    	if( Directory.Exists(oldbackupPath) )
				    	{		    	
				        	Directory.Move(oldbackupPath,newbackupPath); 
				      	}
				    	
				    	// The version tree is renamed the same way, independently of the sync
				    	// tree.
				    	oldbackupPath = e.OldFullPath.Replace(G_SOURCE,G_TARGETVER);
				    	newbackupPath = e.FullPath.Replace(G_SOURCE,G_TARGETVER);
				    	
				    	if( Directory.Exists(oldbackupPath) )
				    	{		    	
				        	Directory.Move(oldbackupPath,newbackupPath); 
				      	}									    	
			    }
			    else
			    {			    	
			    	// A renamed file is queued by its new name under the same filters; its old
			    	// mirror copy is not touched here.
			    	FilePath = e.FullPath;
			    	try {
			    	tempText = Path.GetFileName(FilePath);			

				   	if(tempText.IndexOf("~") == 0 || 
				           tempText.IndexOf("{") == 0 || 
				           tempText.IndexOf("$") == 0 || 
				           tempText.IndexOf("!") == 0 || 
				           tempText.IndexOf("#") == 0 )
					{
						continue;
					}				   

			    	tempIndex = -1;
			    
				   	tempText = Path.GetDirectoryName(FilePath);
				   
				    foreach( string str in G_EXCEPTLIST )
				    {
				   		tempIndex = tempText.IndexOf(str,System.StringComparison.OrdinalIgnoreCase);
				   		if (tempIndex >= 0) break;
				   	}
				   	if (tempIndex >= 0)
				   	{
				   		continue;
				   	}

				   	tempText = Path.GetExtension(FilePath) ;
				   	tempText = tempText.Replace(".","");
				  	if( tempText.Length > 0 && G_FILTER.IndexOf(";" + tempText + ";",System.StringComparison.OrdinalIgnoreCase) != -1)
				  	{				  			
					    AppLog.Instance().setLogLine( "OnRenamed : " + e.FullPath );
					    		
					    lock( G_QUEUE )
					    {		   			   					   				
					  		G_QUEUE.Enqueue(e.FullPath);
					    	g_lastfile = e.FullPath;
					    	g_lasttime = System.DateTime.Now.Ticks / TimeSpan.TicksPerSecond; 
				  		}
					}
			    	}
			    	catch(Exception ex)
			    	{
			    		AppLog.Instance().setLogLine( ex.Message );
			    	}
			    }
			    }
			    catch(Exception ex)
			    {
			    	// Logs failures such as a Directory.Move onto an existing folder; the loop
			    	// then takes the next event.
			    	AppLog.Instance().setLogLine( ex.Message );
			    }
				
			}
		    
		    return ;
	
		}
		
	}
}
