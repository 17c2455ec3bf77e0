namespace Shared.Sydero
{
    public class ExtensionHelper
    {
        public static string setClass(string attachtype)
        {
            string classToSet = string.Empty;
            if (attachtype == "text/plain")
            {
                classToSet = FontAwesomeManager.Awesomify(FontAwesomeIcon.FileText);
            }
            else if (attachtype == "image/jpeg" || attachtype == "image/vnd.dwg" || attachtype == "image/png" || attachtype == "image/gif" || attachtype == "image/bmp" || attachtype == "image/jpg")
            {
                classToSet = FontAwesomeManager.Awesomify(FontAwesomeIcon.FileImage);
            }
            else if (attachtype == "application/ms-word")
            {
                classToSet = FontAwesomeManager.Awesomify(FontAwesomeIcon.FileDocument);
            }
            else if (attachtype == "application/vnd.ms-excel")
            {
                classToSet = FontAwesomeManager.Awesomify(FontAwesomeIcon.FileExcel);
            }
            else if (attachtype == "application/mspowerpoint")
            {
                classToSet = FontAwesomeManager.Awesomify(FontAwesomeIcon.FilePPT);
            }
            else if (attachtype == "application/pdf")
            {
                classToSet = FontAwesomeManager.Awesomify(FontAwesomeIcon.FilePDF);
            }
            else if (attachtype == "application/audio")
            {
                classToSet = FontAwesomeManager.Awesomify(FontAwesomeIcon.Music);
            }
            else if (attachtype == "application/video")
            {
                classToSet = FontAwesomeManager.Awesomify(FontAwesomeIcon.Video);
            }
            else if (attachtype == "application/web")
            {
                classToSet = FontAwesomeManager.Awesomify(FontAwesomeIcon.Globe);
            }
            else if (attachtype == "application/zip")
            {
                classToSet = FontAwesomeManager.Awesomify(FontAwesomeIcon.Zip);
            }
            else if (attachtype == "application/android")
            {
                classToSet = FontAwesomeManager.Awesomify(FontAwesomeIcon.Android);
            }
            else if (attachtype == "application/contact")
            {
                classToSet = FontAwesomeManager.Awesomify(FontAwesomeIcon.User);
            }
            else
            {
                classToSet = FontAwesomeManager.Awesomify(FontAwesomeIcon.File);
            }
            return classToSet;
        }
        public static string ReturnExtension(string fileExtension)
        {
            fileExtension = fileExtension.StartsWith(".") ? fileExtension : string.Format(".{0}", fileExtension);
            switch (fileExtension)
            {
                case ".txt":
                    return "text/plain";
                case ".doc":
                case ".docx":
                    return "application/ms-word";
                case ".xls":
                case ".xlsx":
                    return "application/vnd.ms-excel";
                case ".gif":
                    return "image/gif";
                case ".jpg":
                    return "image/jpg";
                case ".png":
                    return "image/png";
                case ".jpeg":
                    return "image/jpeg";
                case ".bmp":
                    return "image/bmp";
                case ".wav":
                    return "audio/wav";
                case ".ppt":
                case ".pptx":
                    return "application/mspowerpoint";
                case ".dwg":
                    return "image/vnd.dwg";
                case ".pdf":
                    return "application/pdf";
                case ".mp3":
                case ".amr":
                case ".ogg":
                case ".mid":
                case ".midi":
                    return "application/audio";
                case ".mp4":
                case ".mpeg":
                case ".mpeg4":
                case ".3gp":
                case ".3gpp":
                    return "application/video";
                case ".htm":
                case ".html":
                case ".php":
                    return "application/web";
                case ".zip":
                case ".gz":
                case ".rar":
                    return "application/zip";
                case ".apk":
                    return "application/android";
                case ".vcf":
                    return "application/contact";
                default:
                    return "application/octet-stream";
            }
        }
    }
}
