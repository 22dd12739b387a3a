/*
 * Defines the row objects for playlists and playlist items. dbAquariumPlaylist adds display
 * properties on top of its stored fields: font weight, italic style, a name with an item count and
 * a tooltip, each computed on every read from static helpers on dbAquariumPlaylists; Boldness also
 * calls PlayList.GetDefaultPlaylist each time. dbAquariumPlaylistItem is serializable, and each of
 * its constructors and Copy assign every field. It can reload itself or save itself by its ID
 * through dbAquariumPlaylistItems.
 */
using System;
using System.Windows;
using Imaging.Utility;

namespace Imaging.SQL {
	public class dbAquariumPlaylist : SQLRow{
		#region Private Fields
		private string _id;
		private string _name;
		private string _description;
		private int _index;
		private bool _default;
		private bool _internalLibrary;
		/// <summary>
		/// Filled as a side effect of setting IsInternalLibrary, or directly through ListType.
		/// </summary>
		private string _listType;
		#endregion

		#region Construtor(s)
		/// <summary>
		/// Leaves every field at its default, so ListType stays null until IsInternalLibrary or
		/// ListType is set.
		/// </summary>
		public dbAquariumPlaylist() {
		}

		public dbAquariumPlaylist(string id, string name, string description, int index, bool isdefault, bool isinternalLibrary ) {
			this.ID = id;
			this.Name = name;
			this.Description = description;
			this.Index = index;
			this.IsDefault = isdefault;
			// Setting IsInternalLibrary here also fills ListType.
			this.IsInternalLibrary = isinternalLibrary;
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// When no single default playlist exists, a library name chosen by DefaultLibraryIndex
		/// decides which entry is extra bold. If that name equals the SharedMedia resource and
		/// patient shares are hidden, the entry for which IsAllMisarioMediaLibrary is true is extra
		/// bold; otherwise it is the entry whose Name equals the library name. With a blank library
		/// name, the IsAllMisarioMediaLibrary entry is extra bold. Failing those cases, internal
		/// libraries are light, the default playlist is extra bold and the rest are normal.
		/// </summary>
		public System.Windows.FontWeight Boldness {
			get {
				// Builds a new filtered dbAquariumPlaylists on every read of this property.
				if (PlayList.GetDefaultPlaylist() == null) {
					string name = dbAquariumPlaylists.GetLibraryName(dbAquariumPlaylists.DefaultLibraryIndex);
					if (name.Trim().Length > 0) {
						if (dbAquariumPlaylists.IsAllMisarioMediaLibrary(this.Name) && name.CompareTo( BELVIVEL.Utility.Resources.Resource.SharedMedia ) == 0 && !dbAquariumPlaylists.ShowPatientShares) {
							return FontWeights.ExtraBold;
						}
						else if (name.CompareTo(this.Name) == 0) {
							return FontWeights.ExtraBold;
						}
					}
					else if (dbAquariumPlaylists.IsAllMisarioMediaLibrary(this.Name)) {
						return FontWeights.ExtraBold;
					}
				}
				// The library check comes before IsDefault, so a library flagged as default shows
				// light, not extra bold.
				if (this.IsInternalLibrary) {
					return FontWeights.Light;
				}
				if (this.IsDefault) {
					return FontWeights.ExtraBold;
				}
				return FontWeights.Normal;
			}
		}
		public System.Windows.FontStyle Italic {
			get {
				if (!this.IsInternalLibrary){
					return FontStyles.Normal;
				}
				return FontStyles.Italic;
			}
		}
		public string ID {
			set{
				this._id = value;
			}
			get{
				return this._id;
			}
		}
		public string Name {
			set {
				this._name = value;
			}
			get {
				return this._name;
			}
		}
		/// <summary>
		/// Appends whatever GetLibraryItemsCount returns straight onto the name; no separator is
		/// added here.
		/// </summary>
		public string FullName {
			get {
				return this._name + dbAquariumPlaylists.GetLibraryItemsCount( this._name, this._id, this._internalLibrary );
			}
		}
		/// <summary>
		/// Ordinary playlists get an empty tooltip.
		/// </summary>
		public string Tooltip {
			get {
				if (!this._internalLibrary) {
					return "";
				}
				return dbAquariumPlaylists.GetLibraryTooltip( this._name );
			}
		}
		public string Description {
			set {
				this._description = value;
			}
			get {
				return this._description;
			}
		}
		public int Index {
			set {
				this._index = value;
			}
			get {
				return this._index;
			}
		}
		public bool IsDefault {
			set {
				this._default = value;
			}
			get {
				return this._default;
			}
		}
		/// <summary>
		/// The setter also sets ListType to the Libraries or Playlists resource string; a later
		/// ListType set overrides it.
		/// </summary>
		public bool IsInternalLibrary {
			set {
				this._internalLibrary = value;
				if (this._internalLibrary) {
					this.ListType = BELVIVEL.Utility.Resources.Resource.Libraries;
				}
				else {
					this.ListType = BELVIVEL.Utility.Resources.Resource.Playlists;
				}
			}
			get {
				return this._internalLibrary;
			}
		}
		public string ListType {
			set {
				this._listType = value;
			}
			get {
				return this._listType;
			}
		}
		#endregion
	}
	public class dbAquariumPlaylistOnly : dbAquariumPlaylist {
		public dbAquariumPlaylistOnly() {}
	}

	/// <summary>
	/// Playlistitem definition
	/// </summary>
	/// <remarks>
	/// Playlistitems can be marked as serializable for copying/cutting/dragging purposes.
	/// Whenever a new member to the serialized class is added it should be set to null
	/// or have a default value in the new copy constructor (see public dbAquariumPlaylistItem(dbAquariumPlaylistItem item) constructor)
	/// in order to deserialize correctly
	/// </remarks>
	[Serializable()]
	public class dbAquariumPlaylistItem : SQLRow {
		#region Private Fields
		private string _id;
		private string _playlistID;
		private string _description;
		private string _keywords;
		private int _index;
		private string _presID;
		private string _filename;
		private bool _isEdited;
		private long _editStart;
		private long _editEnd;
		private string _langid;
		/// <summary>
		/// Re-read from settings in every constructor and in Copy, so a deserialized copy made
		/// through the copy constructor picks up the current value.
		/// </summary>
		private string workingFolder = "";
		#endregion

		#region Public Properties
		public string ID {
			set{
				this._id = value;
			}
			get{
				return this._id;
			}
		}
		public string PlaylistID {
			set {
				this._playlistID = value;
			}
			get {
				return this._playlistID;
			}
		}
		public string Description {
			set {
				this._description = value;
			}
			get {
				return this._description;
			}
		}
		public string Keywords {
			set {
				this._keywords = value;
			}
			get {
				return this._keywords;
			}
		}
		public int Index {
			set {
				this._index = value;
			}
			get {
				return this._index;
			}
		}
		public string PresentationID {
			set {
				this._presID = value;
			}
			get {
				return this._presID;
			}
		}
		public string Filename {
			set {
				this._filename = value;
			}
			get {
				return this._filename;
			}
		}
		public bool IsEdited {
			set {
				this._isEdited = value;
			}
			get {
				return this._isEdited;
			}
		}
		public Int64 EditStart {
			set {
				this._editStart = value;
			}
			get {
				return this._editStart;
			}
		}
		public Int64 EditEnd {
			set {
				this._editEnd = value;
			}
			get {
				return this._editEnd;
			}
		}
		public string LangID {
			set {
				this._langid = value;
			}
			get {
				return this._langid;
			}
		}
		#endregion

		/// <summary>
		/// Every string starts empty and Index starts at -1, the value Insert replaces with the
		/// playlist's item count.
		/// </summary>
		public dbAquariumPlaylistItem() {
			this.ID = "";
			this.PlaylistID = "";
			this.Description = "";
			this.Keywords = "";
			this.Index = -1;
			this.PresentationID = "";
			this.Filename = "";
			this.LangID = "";
			this.IsEdited = false;
			this.EditStart = 0;
			this.EditEnd = 0;
			workingFolder = MisarioSettings.AQWorkingFolder;
		}

		/// <summary>
		/// Copy contructor, performed on serialized dbAquariumPlaylistItem
		/// </summary>
		/// <remarks>
		/// Must initialize everything otherwise you'll get a NullReferenceException when you try to serialize
		/// </remarks>
		/// <param name="item"></param>
		public dbAquariumPlaylistItem(dbAquariumPlaylistItem item) {
			this.ID = item.ID;
			this.PlaylistID = item.PlaylistID;
			this.Description = item.Description;
			this.Keywords = item.Keywords;
			this.Index = item.Index;
			this.PresentationID = item.PresentationID;
			this.Filename = item.Filename;
			this.LangID = item.LangID;
			this.IsEdited = item.IsEdited;
			this.EditStart = item.EditStart;
			this.EditEnd = item.EditEnd;
			// workingFolder is taken from settings, not copied from item.
			workingFolder = MisarioSettings.AQWorkingFolder;
		}

		/// <summary>
		/// Same field copy as the copy constructor, but into an existing instance; Load uses it.
		/// </summary>
		public void Copy(dbAquariumPlaylistItem item) {
			this.ID = item.ID;
			this.PlaylistID = item.PlaylistID;
			this.Description = item.Description;
			this.Keywords = item.Keywords;
			this.Index = item.Index;
			this.PresentationID = item.PresentationID;
			this.Filename = item.Filename;
			this.LangID = item.LangID;
			this.IsEdited = item.IsEdited;
			this.EditStart = item.EditStart;
			this.EditEnd = item.EditEnd;
			workingFolder = MisarioSettings.AQWorkingFolder;
		}

		public dbAquariumPlaylistItem( string id, string playlistID, string description, string keywords, int index, string presID, string filename, string langID, bool isEdited, Int64 editStart, Int64 editEnd ) {
			this.ID = id;
			this.PlaylistID = playlistID;
			this.Description = description;
			this.Keywords = keywords;
			this.Index = index;
			this.PresentationID = presID;
			this.Filename = filename;
			this.LangID = langID;
			this.IsEdited = isEdited;
			this.EditStart = editStart;
			this.EditEnd = editEnd;
			workingFolder = MisarioSettings.AQWorkingFolder;
		}

		/// <summary>
		/// True only when exactly one row has this ID. Otherwise this object is left unchanged.
		/// </summary>
		public bool Load( Guid id ) {
			dbAquariumPlaylistItems lst = new dbAquariumPlaylistItems("WHERE plitemID = " + sql.sqlGUID(id.ToString()), "");
			if (lst.Rows.Count == 1) {
				Copy(lst.Rows[0]);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Re-reads the row by this._id and writes this object over it as row 0. No matching row,
		/// or more than one, gives false.
		/// </summary>
		public bool SaveToDB() {
			dbAquariumPlaylistItems lst = new dbAquariumPlaylistItems("WHERE plitemID = " + sql.sqlGUID(this._id), "");
			if (lst.Rows.Count == 1) {
				return lst.Update(0, this);
			}
			return false;
		}
	}
}
