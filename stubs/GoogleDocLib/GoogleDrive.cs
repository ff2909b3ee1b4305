// Stand-in for GoogleDocLib, the owner's library, and the Google account behind it, neither of
// which is available here. It has only the members the program calls: it keeps the chosen client
// secret file, and an upload for a login, refused while no client secret is kept, stores the file
// in a local folder for that login (GoogleDrive/<login> beside the program).
using System;
using System.IO;

namespace GoogleDocLib
{
    public static class GoogleDrive
    {
        private static string Folder => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GoogleDrive");
        private static string ClientSecret => Path.Combine(Folder, "client_secret.json");

        public static void SetClientSecret(string file)
        {
            Directory.CreateDirectory(Folder);
            File.Copy(file, ClientSecret, true);
        }

        public static void Upload(string login, string file)
        {
            if (!File.Exists(ClientSecret))
                throw new InvalidOperationException("No client secret is set.");
            var target = Path.Combine(Folder, login, Path.GetFileName(file));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(file, target, true);
        }
    }
}
