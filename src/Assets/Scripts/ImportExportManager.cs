using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;
public class SaveLoad : MonoBehaviour
{
        private List<PlayerAction> actionPlayStore;
        private List<PlayerAction> actionPlayedStore;

        private float animationEnds;
        private bool importing;
        private bool importPlaying;
        private float timeLine;

        private string saveUrl;
        private string loadUrl;

        private string screenshotUrl;

        private int loadedVersion;

        private int saveVersion = 3;

        public SaveLoad()
        {
        }

        private void Start()
        {
                if(Application.platform == RuntimePlatform.IPhonePlayer ||
                   Application.platform == RuntimePlatform.Android)
                {
                        saveUrl = "http://www.production.example/sessions/save";
                        loadUrl = "http://www.production.example/sessions/load";
                        if(Application.platform == RuntimePlatform.Android)
                        {
                                // ANDROID
#if !UNITY_EDITOR && UNITY_ANDROID
          AndroidJNI.AttachCurrentThread();
          AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
          AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
          activity.Call("sendSessionParams");
#endif
                        }
                        else
                        {
                                // iOS
                                Application.ExternalCall("SendSessionParams");
                                iOSInterface.SendSessionParams();
                        }
                }
                else
                {
                        var siteUri = new Uri(Application.webSecurityHostUrl);
                        var host    = siteUri.Host;
                        if(host == "www.mydomain.com")
                        {
                                saveUrl = "http://dev.example/web/save.php";
                                loadUrl = "http://dev.example/web/load.php";
                                screenshotUrl =
                                        "http://dev.example/website/public/static/savescreenshot.php";

                                StartCoroutine(DoLoad(0, string.Empty, string.Empty));
                        }
                        else if(host == "dev.example")
                        {
                                saveUrl = "http://dev.example/website_dev/public/sessions/save";
                                loadUrl = "http://dev.example/website_dev/public/sessions/load";
                                screenshotUrl =
                                        "http://dev.example/website_dev/public/static/savescreenshot.php";
                                Application.ExternalCall("SendSessionParams");
                        }
                        else if(host == "staging.example")
                        {
                                saveUrl = "http://staging.example/sessions/save";
                                loadUrl = "http://staging.example/sessions/load";
                                screenshotUrl =
                                        "http://staging.example/static/savescreenshot.php";
                                Application.ExternalCall("SendSessionParams");
                        }
                        else
                        {
                                saveUrl = "http://www.production.example/sessions/save";
                                loadUrl = "http://www.production.example/sessions/load";
                                screenshotUrl = "http://www.production.example/static/savescreenshot.php";
                                Application.ExternalCall("SendSessionParams");
                        }
                }
        }

        private void Update()
        {
                if(importing && !importPlaying && !ObjectManager.forceTester.testing)
                {
                        timeLine += Time.deltaTime;
                        StartCoroutine(ImportPlay());
                }
        }

        private void OnGUI()
        {
                if(!importing)
                {
                        return;
                }

                var x = (Screen.width  - 200) / 2;
                var y = (Screen.height - 200) / 2;
                GUI.Button(new Rect(x, y, 200f, 200f), "IMPORTING - PLEASE WAIT");
        }

        public void ReceiveSessionParams(string sessionId)
        {
                if(sessionId.Length <= 0)
                {
                        return;
                }

                StartCoroutine(DoLoad(int.Parse(sessionId), string.Empty, string.Empty));
        }

        public void ReceiveSessionParamsIos(string sessionIdAndCookie)
        {
                // Session Id and cookie
                if(sessionIdAndCookie.Length <= 0)
                {
                        return;
                }

                Debug.Log("ID and cookie string received");
                var parts = sessionIdAndCookie.Split("|".ToCharArray());

                StartCoroutine(DoLoad(int.Parse(parts[0]), parts[1], parts[2]));
        }

        public static SaveLoad GetInstance()
        {
                return GameObject.FindGameObjectWithTag("SaveLoad").GetComponent<SaveLoad>();
        }

        public void Save()
        {
                Save(false);
        }

        public string Save(bool backup)
        {
                var pitchManager             =  GameObject.FindGameObjectWithTag("Pitch").GetComponent<PitchManager>();
                pitchManager.ReturnToInitial();
                var serilizableContainer     = new SerilizableContainer {SaveVersion = saveVersion};
                var activeCamera             = ObjectManager.cameraManager.GetActiveCamera();
                serilizableContainer.PitchType = ObjectManager.pitchManager.pitchType;
                serilizableContainer.CameraType = ObjectManager.cameraManager.GetActiveType();
                serilizableContainer.CameraPosition =
                        activeCamera.transform.position;
                serilizableContainer.CameraRotation = activeCamera.transform         .rotation;
                serilizableContainer.Team1Color     = ObjectManager.stripManager   .Team1Color;
                serilizableContainer.Team1StripType = ObjectManager.stripManager   .Team1Type;
                serilizableContainer.Team2Color     = ObjectManager.stripManager      .Team2Color;
                serilizableContainer.Team2StripType = ObjectManager.stripManager       .Team2Type;
                foreach(var pitchObjectInitiliser in pitchManager.initilisationObjects)
                {
                        serilizableContainer.Objects.Add(SerilizablePitchObject.Create(pitchObjectInitiliser));
                }

                if(pitchManager.actionStore.Count > 0)
                {
                        foreach(var playerAction in pitchManager.actionStore)
                        {
                                serilizableContainer.Actions.Add(SerilizablePlayerAction.Create(playerAction));
                        }
                }

                serilizableContainer.StoreDrawings();
                serilizableContainer.StoreTextboxes();
                var xml = Serialize(serilizableContainer);
                if(!backup)
                {
                        StartCoroutine(WriteXml(pitchManager.sessionId, xml));
                }

                return xml;
        }

        private IEnumerator DoLoad(int id, string cookieValue, string cookieHash)
        {
                Debug.Log("Loading file");
                var pitchManager = GameObject.FindGameObjectWithTag("Pitch").GetComponent<PitchManager>();
                pitchManager.sessionId = id;
                Debug.Log("Reading xml");
                var url = string.Format(
                        "{0}?id={1}",
                        loadUrl,
                        id);
                var form = new WWWForm();
                form.AddField("cookie_value", cookieValue);
                form.AddField("cookie_hash", cookieHash);

                var www = new WWW(url, form);
                Debug.Log(string.Format("{0}?id={1}", loadUrl, id));
                while(!www.isDone)
                {
                        yield return null;
                }

                Debug.Log(www.text);
                var xml = www.text;
                Debug.Log("Deserializing: " + xml);
                SerilizableContainer serilizableContainer;
                try
                {
                        serilizableContainer = Deserialize(xml);
                }
                catch(Exception exception)
                {
                        Debug.Log(exception);
                        yield break;
                }

                loadedVersion = serilizableContainer.SaveVersion;
                ObjectManager.cameraManager.LoadCamera(
                        serilizableContainer.CameraType,
                        serilizableContainer.CameraPosition,
                        serilizableContainer.CameraRotation);

                ObjectManager.pitchManager.SetPichType(serilizableContainer.PitchType);
                ObjectManager.stripManager.SetStripColour(true, serilizableContainer.Team1Color);
                ObjectManager.stripManager.SetStripType(true, serilizableContainer.Team1StripType);
                ObjectManager.stripManager.SetStripColour(false, serilizableContainer.Team2Color);
                ObjectManager.stripManager.SetStripType(false, serilizableContainer.Team2StripType);
                pitchManager.initilisationObjects = new List<PitchObjectInitiliser>();
                pitchManager.actionStore          = new List<PlayerAction>();
                var highestId = 0;
                foreach(var pitchObject in serilizableContainer.Objects)
                {
                        if(pitchObject == null || pitchObject.parentId > 0)
                        {
                                continue;
                        }

                        var pitchObjectInitiliser = pitchObject.GetPoi(pitchManager.gameObject);
                        pitchObjectInitiliser.Generate();
                        highestId = (pitchObjectInitiliser.id > highestId) ? pitchObjectInitiliser.id : highestId;
                        pitchManager.initilisationObjects.Add(pitchObjectInitiliser);
                }

                serilizableContainer.ReloadDrawings();
                serilizableContainer.ReloadTextboxes();
                StartCoroutine(LoadChildObjects(serilizableContainer, pitchManager, highestId));
        }

        private IEnumerator LoadChildObjects(
                SerilizableContainer container,
                PitchManager        pitchManager,
                int                 highestId)
        {
                yield return new WaitForSeconds(1f);
                // second pass: player connectors
                foreach(var pitchObjectInitiliser in pitchManager.initilisationObjects)
                {
                        if(pitchObjectInitiliser.playerInfo == null)
                        {
                                continue;
                        }

                        var playerInfo     = pitchObjectInitiliser.playerInfo;
                        var gameObjectList = GameObject.FindGameObjectsWithTag("Player");
                        foreach(var gameObj in gameObjectList)
                        {
                                var toPlayer               = gameObj.GetComponent<Player>();
                                var playerConnectorToId    = playerInfo.playerConnectorToId;
                                if(playerConnectorToId     == toPlayer.id)
                                {
                                        pitchObjectInitiliser.clone.GetComponent<Player>()
                                                .SetPlayerConnector(toPlayer);
                                }
                        }
                }

                /*
                 * object third pass: parented objects
                 */
                foreach(var serilizablePitchObject in container.Objects)
                {
                        if(serilizablePitchObject == null || serilizablePitchObject.parentId == 0)
                        {
                                continue;
                        }

                        GameObject parent = null;

                        foreach(PitchObjectInitiliser parentPoi in pitchManager.initilisationObjects)
                        {
                                if(parentPoi.id != serilizablePitchObject.parentId)
                                {
                                        continue;
                                }

                                parent = parentPoi.clone;
                        }

                        if(parent == null)
                        {
                                Debug.Log(
                                        string.Format(
                                                "Couldn't find parent! ({0}",
                                                serilizablePitchObject.parentId));
                                continue;
                        }

                        var pitchObjectInitiliser = serilizablePitchObject.GetPoi(parent);
                        pitchObjectInitiliser.Generate();
                        highestId = (pitchObjectInitiliser.id > highestId) ? pitchObjectInitiliser.id : highestId;
                        pitchManager.initilisationObjects.Add(pitchObjectInitiliser);
                }

                pitchManager.idCounter = highestId + 1;
                StartCoroutine(LoadActions(container, pitchManager));
        }

        private IEnumerator LoadActions(SerilizableContainer container, PitchManager pitchManager)
        {
                yield return new WaitForSeconds(0.25f);
                foreach(var serilizablePlayerAction in container.Actions)
                {
                        if(serilizablePlayerAction == null)
                        {
                                continue;
                        }

                        // compatibility fix for version 1 pass actions
                        if(loadedVersion < 2 && serilizablePlayerAction.type == "PlayerActionPass")
                        {
                                serilizablePlayerAction.kickInfo.direction = new Vector3(
                                        serilizablePlayerAction.kickInfo.direction.x,
                                        0,
                                        serilizablePlayerAction.kickInfo.direction.z);
                        }

                        // compatibility fix for pass actions before version 3 (aim at the receiver)
                        if(loadedVersion < 3 &&
                           serilizablePlayerAction.type == "PlayerActionPass" &&
                           serilizablePlayerAction.interceptSpeed == 0)
                        {
                                foreach(var item in pitchManager.initilisationObjects)
                                {
                                        var cloneOject = item.clone.GetComponent<PitchObject>();
                                        var id         = cloneOject.id;
                                        if(id != serilizablePlayerAction.receiverId)
                                        {
                                                continue;
                                        }

                                        var            position   = item.clone.transform.position;
                                        var origin     = serilizablePlayerAction.origin;

                                        Vector3        targetVector    = position - origin;

                                        targetVector = targetVector.normalized;
                                        serilizablePlayerAction.kickInfo.direction =
                                                new Vector3(
                                                        targetVector.x,
                                                        serilizablePlayerAction.kickInfo.direction.y,
                                                        targetVector.z);
                                        break;
                                }
                        }

                        var action = serilizablePlayerAction.GetAction(
                                pitchManager.initilisationObjects,
                                container.IsImport);

                        pitchManager.actionStore.Add(action);
                }

                if(container.IsImport)
                {
                        StartCoroutine(FinaliseImport(container, pitchManager));
                }
        }

        private IEnumerator FinaliseImport(SerilizableContainer container, PitchManager pitchManager)
        {
                yield return new WaitForSeconds(0.25f);
                actionPlayStore   = new List<PlayerAction>();
                actionPlayedStore = new List<PlayerAction>();
                animationEnds     = 0f;
                timeLine          = 0f;
                foreach(var playerAction in pitchManager.actionStore)
                {
                        var actionEnd = playerAction.start + playerAction.duration;
                        animationEnds = (actionEnd > animationEnds) ? actionEnd : animationEnds;
                        actionPlayStore.Add(playerAction);
                }

                importing = true;
        }

        private IEnumerator ImportPlay()
        {
                importPlaying = true;
                if(actionPlayStore.Count == 0)
                {
                        importing = false;
                }

                int count = 0;
                while(count < actionPlayStore.Count)
                {
                        var playerAction = actionPlayStore[count];
                        if(playerAction.start > timeLine)
                        {
                                count++;
                                continue;
                        }

                        Debug.Log(string.Concat(
                                "Processing action ",
                                count,
                                " of ",
                                actionPlayStore.Count,
                                " @ ",
                                playerAction.start,
                                " - ",
                                playerAction.GetType()));

                        actionPlayedStore.Add(playerAction);
                        actionPlayStore.Remove(playerAction);
                        count--;
                        if(playerAction is PlayerActionPass ||
                           playerAction is PlayerActionShoot)
                        {
                                var playerBallAction         = (PlayerBallAction)playerAction;
                                var receiverStore            = playerBallAction.receiver;
                                playerBallAction.receiver = null;
                                ObjectManager.forceTester.GetKickInfo(
                                        playerBallAction,
                                        receiverStore != null,
                                        playerBallAction.duration);

                                while(ObjectManager.forceTester.testing)
                                {
                                        yield return null;
                                }

                                playerBallAction.receiver = receiverStore;
                        }

                        playerAction.Go();
                        count++;
                }

                importPlaying = false;
        }

        private string UTF8ByteArrayToString(byte[] characters)
        {
                UTF8Encoding encoding = new UTF8Encoding();
                return encoding.GetString(characters);
        }

        private byte[] StringToUTF8ByteArray(string pXmlString)
        {
                UTF8Encoding encoding = new UTF8Encoding();
                return encoding.GetBytes(pXmlString);
        }

        private string Serialize(SerilizableContainer container)
        {
                var memoryStream = new MemoryStream();
                var serializer = new XmlSerializer(typeof(SerilizableContainer));
                var xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
                serializer.Serialize( xmlTextWriter, container);
                memoryStream = (MemoryStream) xmlTextWriter.BaseStream;
                return
                        UTF8ByteArrayToString(memoryStream.ToArray());
        }

        private SerilizableContainer Deserialize(string xml)
        {
                XmlSerializer serializer = new XmlSerializer(typeof(SerilizableContainer));
                MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(xml));
                XmlTextReader xmlReader = new XmlTextReader(memoryStream);
                xmlReader.WhitespaceHandling = WhitespaceHandling.Significant;
                xmlReader.Normalization = true;
                xmlReader.XmlResolver = null;
                return
                        (SerilizableContainer) serializer.Deserialize(xmlReader);
        }

        private IEnumerator WriteXml(int id, string xml)
        {
                var form = new WWWForm();
                form.AddField("id", id);
                form.AddField("xml", xml);
                Debug.Log("Saving: " + xml);
                var www     = new WWW(saveUrl, form);
                while(!www.isDone)
                {
                        yield return null;
                }

                Debug.Log(www.text);
                ObjectManager.guiMain.debugWindow = www.text;
        }

        public IEnumerator SaveScreenshot(Vector2 start, Vector2 end, bool invert, bool print)
        {
                ObjectManager.guiMain.statusGuiEnabled = false;
                if(invert)
                {
                        ObjectManager.pitchManager.Invert(true);
                }

                yield return new WaitForSeconds(0.5f);
                yield return new WaitForEndOfFrame();
                int width  = Screen.width;
                int height = Screen.height;
                var texture = new Texture2D(width, height, TextureFormat.RGB24, false);
                texture.ReadPixels(new Rect(0f, 0f, width, height), 0, 0);
                texture.Apply();
                byte[] bytes = texture.EncodeToPNG();
                Destroy(texture);
                var form = new WWWForm();
                var x1 = 0f;
                var y1 = 0f;
                var x2 = 0f;
                var y2 = 0f;
                if(start.x < end.x)
                {
                        x1 = start.x;
                        x2 = end.x;
                }
                else
                {
                        x2 =   start.x;
                        x1 = end.x;
                }

                if(start.y < end.y)
                {
                        y1 = start.y;
                        y2 = end.y;
                }
                else
                {
                        y2 =   start.y;
                        y1 = end.y;
                }

                form.AddBinaryData("image", bytes, "screenshot.png", "image/png");
                form.AddField("x1", x1.ToString());
                form.AddField("y1", y1.ToString());
                form.AddField("x2", x2.ToString());
                form.AddField("y2", y2.ToString());
                var www = new WWW(screenshotUrl, form);
                ObjectManager.guiMain.debugWindow += "Posted to screenshot\n";
                while(!www.isDone)
                {
                        yield return null;
                }

                ObjectManager.guiMain.debugWindow += www.text;
                if(print)
                {
                        Application.ExternalCall(
                                "PrintScreenshot",
                                new object[]
                                {
                                        ObjectManager.pitchManager.sessionId,
                                        www.text
                                });
                }
                else
                {
                        Application.ExternalCall("DownloadScreenshot", new object[]
                                                  {
                                                          www.text,
                                                  });
                }

                ObjectManager.guiMain.statusGuiEnabled = true;
                if(invert)
                {
                        ObjectManager.pitchManager.Invert(false);
                }
        }
}
