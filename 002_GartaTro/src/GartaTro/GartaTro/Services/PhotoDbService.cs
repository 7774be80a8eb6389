/*
 * Stores device photos as LiteDB documents keyed by file name, and opens the database file in
 * shared mode for each call. A photo is saved with a sync flag and a UTC save time. MarkSynced
 * sets the flag and restarts the clock, GetPhotos reads back the listed names that exist, and
 * EmptyExpired deletes documents past the expiry for their flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GartaTro.Core;
using GartaTro.Models;
using LiteDB;

namespace GartaTro.Services
{
    /// <summary>
    /// Keeps the photos taken on this device in a local LiteDB file until they expire.
    /// </summary>
    public class PhotoDbService
    {
        private const string CollectionName = "photos";
        private readonly IMachine machine;

        public PhotoDbService(IMachine machine)
        {
            this.machine = machine;
        }

        private LiteDatabase Open()
        {
            // Shared connection mode lets more than one LiteDatabase instance use the same file,
            // which the per-call using blocks rely on.
            return new LiteDatabase($"Filename={machine.DatabasePath()};Connection=shared");
        }

        public void SavePhoto(PhotoData photo, bool isSynced)
        {
            using (var db = Open())
            {
                // Upserting on the file name replaces an earlier photo with the same name instead
                // of adding a second one, and resets its save time.
                db.GetCollection(CollectionName).Upsert(new BsonDocument
                {
                    ["_id"] = photo.FileName,
                    ["PhotoBase64Data"] = photo.PhotoBase64Data,
                    ["SiteID"] = photo.SiteID,
                    ["SavedOn"] = DateTime.UtcNow,
                    ["IsSynced"] = isSynced,
                });
            }
        }

        public void MarkSynced(string fileName)
        {
            using (var db = Open())
            {
                var photos = db.GetCollection(CollectionName);
                var doc = photos.FindById(fileName);
                if (doc != null)
                {
                    doc["IsSynced"] = true;
                    // Resetting SavedOn makes the synced expiry period count from the moment of
                    // sync.
                    doc["SavedOn"] = DateTime.UtcNow;
                    photos.Update(doc);
                }
            }
        }

        public List<PhotoData> GetPhotos(List<string> fileNames)
        {
            using (var db = Open())
            {
                var photos = db.GetCollection(CollectionName);
                // Names with no stored document are skipped, so the result can be shorter than the
                // input and keeps the input's order.
                return fileNames
                    .Select(name => photos.FindById(name))
                    .Where(doc => doc != null)
                    .Select(doc => new PhotoData
                    {
                        FileName = doc["_id"].AsString,
                        PhotoBase64Data = doc["PhotoBase64Data"].AsString,
                        SiteID = doc["SiteID"].AsInt32,
                    })
                    .ToList();
            }
        }

        public void EmptyExpired()
        {
            var now = DateTime.UtcNow;
            using (var db = Open())
            {
                var photos = db.GetCollection(CollectionName);
                // A document expires when its save time plus PhotoExpiryInDays (if synced) or
                // UnsyncedPhotoExpiryInDays (if not) is before now. ToUniversalTime brings the
                // stored date back to UTC for the comparison.
                var expired = photos.FindAll()
                    .Where(doc => doc["SavedOn"].AsDateTime.ToUniversalTime().AddDays(doc["IsSynced"].AsBoolean ? GlobalConstants.PhotoExpiryInDays : GlobalConstants.UnsyncedPhotoExpiryInDays) < now)
                    .Select(doc => doc["_id"])
                    .ToList();
                // The ids are gathered into a list first, so the collection isn't changed while
                // FindAll is still being enumerated.
                expired.ForEach(id => photos.Delete(id));
            }
        }
    }
}
