/*
 * Drives the project editor: it holds the diagram's blocks and line bindings, the photo gallery,
 * the log text and the kit's reported state, all as ReactiveUI properties. A background loop
 * started in the constructor polls the kit over HTTP about once a second and replaces curDev with
 * each reply. Start disables the start buttons and launches a worker that lights the blocks of
 * that start's algorithm and walks the chain recursively through StartCommand. Each function block
 * sends its command and then polls curDev until the kit reports done or failed, the run is
 * canceled or a time limit passes. Camera blocks also fetch a frame, which is rotated and saved
 * under the photo folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Specialized;
using EduControl.DataModel;
using Avalonia.Controls;
using ReactiveUI;
using Avalonia.Collections;
using Avalonia;
using System.Reactive;
using EduControl.Models;
using EduControl.Views;
using Avalonia.Threading;
using Avalonia.Interactivity;
using Avalonia.Media;
using Material.Icons;
using Avalonia.Styling;
using System.Net.Http;
using System.Net.Http.Json;
using SkiaSharp;
using EduControl.Views.Controls;


namespace EduControl.ViewModels {
    public class ProjectViewModel : ViewModelBase {
        #region Public Fields

        public Carousel slides;


        #endregion

        #region Private Fields

        private DataModel.Project _project;
        private string _user = string.Empty;
        private string _description = string.Empty;
        /// <summary>
        /// Starts out as the marker literal that the WifiName setter requires every accepted name
        /// to contain.
        /// </summary>
        private string _WifiName = "Zentenex";

        /// <summary>
        /// Within this class openProject is filled and emptied again only in UpdateProject, so it
        /// never keeps an item.
        /// </summary>
        public AvaloniaList<DataModel.Project> openProject = new AvaloniaList<DataModel.Project>();

        private AvaloniaList<Point> _testLinePoints;
        private AvaloniaList<LineBinding> _lineBinding;

        public BaseCreateControl FirstElementOfBinding;
        public BindingItem FirstBindingItem;
        public BaseCreateControl SecondElementOfBinding;
        public BindingItem SecondBindingItem;

        private int _currentSector;
        private bool _drowCursorLine;

        private AvaloniaList<BaseCreateControl> _userItems;
        public Point coordNewItem;

        private string _curItemsMenu;

        private Material.Icons.MaterialIconKind themeIcon;

        bool startCommands = false;
        AvaloniaList<BaseCreateControl> CommandsList = new AvaloniaList<BaseCreateControl>();

        public AvaloniaList<Control> SelectedItemsList = new AvaloniaList<Control>();

        int _sizeCoefficient = 100;

        private DeviceHandler _deviceHandler;

        /// <summary>
        /// cancelTokenSource exists only while an algorithm runs: StartCommands creates it,
        /// FinishCommands or the end of the worker cancels it, and the worker then sets it to null;
        /// token is its token, read by StartCommand and TaskFunction.
        /// </summary>
        private CancellationTokenSource cancelTokenSource;
        /// <summary>
        /// The ping pair is created by start_ping; stop_ping cancels it and the loop itself nulls
        /// the source after it leaves.
        /// </summary>
        private CancellationTokenSource cancelTokenSource_Ping;
        private CancellationToken token_Ping;
        private CancellationToken token;

        /// <summary>
        /// One HttpClient serves pings, commands, renames and camera requests, so they all share
        /// its default 100-second timeout.
        /// </summary>
        HttpClient client = new HttpClient();

        // The kit's address; EDUCONTROL_KIT_URL points it elsewhere (a stand-in, a test).
        string kitUrl = Environment.GetEnvironmentVariable("EDUCONTROL_KIT_URL") ?? "http://192.168.4.1:80/";

        /// <summary>
        /// Disconnected default used until the first ping reply arrives; the same values are
        /// rebuilt whenever a ping fails.
        /// </summary>
        Device _curDev = new Device(CurrentState.Disconnect, CurrentCommand.Waiting, 0,0, "",  false, false, false);

        AvaloniaList<Photo> selectedPhotos;
        bool _SelectedPhotos_VisibleSaveButton = false;

        AvaloniaList<Photo> photos;

        string textLog1 = "";

        #endregion

        #region Public Constructors
        //конструктор окна открытия проекта
        public ProjectViewModel(DataModel.Project prj, MainWindowViewModel vm) //конструктор с выбранным проэктом
        {
            this.vm = vm;


            // The command's result is a fresh Project carrying only the current Description.
            ReturnToMainPageCommand = ReactiveCommand.Create(() =>
            {
                return new DataModel.Project()
                {
                    Description = Description
                };
            });

            Photos = new AvaloniaList<Photo>();
            SelectedPhotos = new AvaloniaList<Photo>();

            LineBindings = new AvaloniaList<LineBinding>();
            UserItems = new AvaloniaList<BaseCreateControl>();


            // deviceHandler must exist before start_ping, because every ping round writes
            // deviceHandler.isConnect.
            deviceHandler = new DeviceHandler();

       
            // Polling starts with the view model and runs until CloseProject leaves the editor and
            // calls stop_ping.
            start_ping();

            // The handler is attached to this list instance; assigning a new list to
            // SelectedPhotos later would leave the handler on the old one.
            SelectedPhotos.CollectionChanged += SelectedPhotosOnCollectionChanged;

            // A null prj keeps project null and Description empty.
            if (prj != null)
            {
                project = prj;
                Description = project.Description;
            }

        }

        #endregion

        #region Public Properties

        public ReactiveCommand<Unit, DataModel.Project> ReturnToMainPageCommand { get; }

        /// <summary>
        /// Stores the carousel in the public slides field, then runs the main view model's
        /// CloseProject command; with vm null only the field is set.
        /// </summary>
        public void BackToMainPage(Carousel slides)
        {
            this.slides = slides;
            vm?.CloseProject.Execute(null);
        }

        //: открытый проект
        public DataModel.Project project
        {
            get => _project;
            set => this.RaiseAndSetIfChanged(ref _project, value);

        }
        /// <summary>
        /// Adding and then clearing leaves openProject empty but sends its observers an add
        /// notification followed by a reset; the binding rewrite is started without waiting for it.
        /// </summary>
        public void UpdateProject()
        {
            openProject.Add(project);

            openProject.Clear();

            RewriteBindings();

        }

        /// <summary>
        /// The 50 ms wait runs on a worker thread, and each control's rewrite is sent to the UI
        /// thread one at a time, since Invoke waits for the UI call to finish before the loop moves
        /// on.
        /// </summary>
        private async Task RewriteBindings()
        {

            await Task.Run(() =>
            {
                Thread.Sleep(50);

                foreach (BaseCreateControl control in UserItems)
                {
                    Dispatcher.UIThread.Invoke(() =>
                    {
                        control.RewriteBindings(control, true);
                    });
                }
            });
        }


        //кнопка выбранных фоток

        public bool SelectedPhotos_VisibleSaveButton
        {
            get => _SelectedPhotos_VisibleSaveButton;
            set => this.RaiseAndSetIfChanged(ref _SelectedPhotos_VisibleSaveButton, value);
        }


        //: фотографии
        public AvaloniaList<Photo> SelectedPhotos
        {
            get => selectedPhotos;
            set
            {
                this.RaiseAndSetIfChanged(ref selectedPhotos, value);
            }
        }
        public AvaloniaList<Photo> Photos
        {
            get => photos;
            set => this.RaiseAndSetIfChanged(ref photos, value);
        }

        //: текущий сектор
        public int currentSector
        {
            get => _currentSector;
            set => this.RaiseAndSetIfChanged(ref _currentSector, value);
        }
        //: рисовать ли линию за курсором
        public bool drowCursorLine
        {
            get => _drowCursorLine;
            set => this.RaiseAndSetIfChanged(ref _drowCursorLine, value);
        }
        public int sizeCoefficient
        {
            get => _sizeCoefficient;
            set
            {
                this.RaiseAndSetIfChanged(ref _sizeCoefficient, value);
            }
        }
        public AvaloniaList<LineBinding> LineBindings
        {
            get => _lineBinding;
            set => this.RaiseAndSetIfChanged(ref _lineBinding, value);
        }
        public AvaloniaList<BaseCreateControl> UserItems
        {
            get => _userItems;
            set => this.RaiseAndSetIfChanged(ref _userItems, value);
        }
        public string curItemsMenu
        {
            get => _curItemsMenu;
            set
            {
                this.RaiseAndSetIfChanged(ref _curItemsMenu, value);
            }
        }

        public string User
        {
            get => _user;
            set => this.RaiseAndSetIfChanged(ref _user, value);
        }
        public string Description
        {
            get => _description;
            set => this.RaiseAndSetIfChanged(ref _description, value);
        }
        public string WifiName
        {
            get => _WifiName;
            set
            {
                // Spaces are removed first; a value without the marker literal is dropped and the
                // old name kept, and if the marker appears later in the string everything before
                // it is cut. For example "ab " followed by the marker and "_7" becomes the marker
                // followed by "_7".
                value = value.Replace(" ", "");
                if (!(value.IndexOf("Zentenex") >= 0))
                {
                    return;
                }
                else if (value.IndexOf("Zentenex") > 0)
                {
                    value = value.Substring(value.IndexOf("Zentenex"));
                }
                this.RaiseAndSetIfChanged(ref _WifiName, value);
            }
        }
        
        /// <summary>
        /// Forwards to the main view model's ShowMessage command; nothing is awaited, so the method
        /// returns at once.
        /// </summary>
        public async void ShowMessage(string message)
        {
            vm?.ShowMessage.Execute(message);
        }

        /// <summary>
        /// The parameterless overload only triggers the main view model's ChangePassword command;
        /// the overload taking a name sends the rename request itself.
        /// </summary>
        public async void ChangeWifiName()
        {
            vm?.ChangePassword.Execute(null);
        }
      

        public async void ChangeWifiName(string name)
        {
            // A rename the kit did not take (no answer, 400 or 404) is shown as no connection.
            if (await DoChangeWifiName(name) != CommandState.IsDone) ShowMessage(vm.Localizer.Message_NoConnection);
        }
        /// <summary>
        /// Sends the name as the setname query value, appended as is. Any reply other than 400 or
        /// 404, a server error included, counts as done, while a thrown exception leaves IsFailed.
        /// </summary>
        private async Task<CommandState> DoChangeWifiName(string name)
        {
            CommandState state = CommandState.IsFailed;
            try
            {
                var getResult = await client.GetAsync(kitUrl + "setname?name=" + name);

                if (getResult.StatusCode == System.Net.HttpStatusCode.BadRequest || getResult.StatusCode == System.Net.HttpStatusCode.NotFound)
                {

                }
                else
                {
                  
                    state= CommandState.IsDone;
                }
            }
            catch (Exception)
            {

            }

            return state;
        }  

        /// <summary>
        /// Set only in the constructor; methods that read vm.Localizer or call vm.ChangeLanguage
        /// assume it is not null.
        /// </summary>
        public MainWindowViewModel vm { get;private set; }

        public void ChangeLanguage()
        {
            vm.ChangeLanguage();
        }

        /// <summary>
        /// The getter ignores themeIcon and derives the icon from the application's current theme:
        /// a sun while dark, a moon otherwise. The setter stores into themeIcon and raises a change
        /// when the value differs, which makes bindings read the getter again.
        /// </summary>
        public MaterialIconKind ThemeIcon
        {
            get
            {
                if (Avalonia.Application.Current?.RequestedThemeVariant == ThemeVariant.Dark)
                    return MaterialIconKind.WeatherSunny;
                else
                    return MaterialIconKind.MoonWaningCrescent;
                    
            }
            set
            {
                this.RaiseAndSetIfChanged(ref themeIcon, value);
            }
        }

        public DeviceHandler deviceHandler
        {
            get => _deviceHandler;
            set => this.RaiseAndSetIfChanged(ref _deviceHandler, value);
        }

        public Device curDev
        {
            get => _curDev;
            set => this.RaiseAndSetIfChanged(ref _curDev, value);

        }

        #endregion

        #region Public Methods

        #region ProjectEvents

        /// <summary>
        /// runCommands and a fresh cancellation source are set before the worker starts, so
        /// FinishCommands can cancel a run from its first step; the worker task is not awaited.
        /// </summary>
        public void StartCommands(StartControl start)
        {
            deviceHandler.runCommands = true;
            cancelTokenSource = new CancellationTokenSource();
            token = cancelTokenSource.Token;
            start_commandHandler(start);
        }

        /// <summary>
        /// Runs on a worker thread and touches controls only through Dispatcher.UIThread.Invoke.
        /// The start control must be a key in deviceHandler.algoritms; an empty algorithm skips
        /// straight to the cleanup, which still cancels, logs and reactivates the start buttons.
        /// </summary>
        async Task start_commandHandler(StartControl start)
        {
            await Task.Run(() =>
            {
                if (deviceHandler.algoritms[start].Count > 0)
                {
                    deviceHandler.isRunCommandHandler = true;

                    //какая-то фигня, убирающая все лампочки режимов
                    for (int i = start.Modes.Count - 1; i >= 0; i--)
                        Dispatcher.UIThread.Invoke(() =>
                        {
                            start?.ModeOff(start.Modes[i]);
                        });
                    //включить лампочку СТАРТ
                     Dispatcher.UIThread.Invoke(() =>
                     {
                         start?.ModeOn(start.Block);
                     });
                    // Every block in the algorithm gets its mode lamps cleared and its Block lamp
                    // lit, marking the whole algorithm before the first command runs.
                    foreach (BaseCreateControl item in deviceHandler.algoritms[start])
                    {
                        //выключить лампочки режимов у всех кроме старта (визуалочка)
                        for (int i = item.Modes.Count - 1; i >= 0; i--)
                            Dispatcher.UIThread.Invoke(() =>
                            {
                                item?.ModeOff(item.Modes[i]);
                            });
                        //меняем лампочку режима в текущем блоке
                        Dispatcher.UIThread.Invoke(() =>
                        {
                            item?.ModeOn(item.Block);
                        });
                    }

                    //запуск всего.
                    deviceHandler.currentControl = start;
                    // Execution begins at the block wired to the start's first right binding, and
                    // StartCommand returns only when the chain ends, fails, times out or is
                    // canceled. An unconnected start passes null, which matches no block type and
                    // returns IsFailed with no lamp lit.
                    var res = StartCommand(deviceHandler.currentControl.RightLineBindings[0].lineBinding?.RightItem);

                    //выключить все блоки
                    Dispatcher.UIThread.Invoke(() =>
                    {
                        start?.ModeOff(start.Block);
                    });
                    foreach (BaseCreateControl item in deviceHandler.algoritms[start])
                    {
                        Dispatcher.UIThread.Invoke(() =>
                        {
                            item?.ModeOff(item.Block);
                        });
                    }


                }

                //прерывание команд
                cancelTokenSource.Cancel();
                // Logged after every run, normal ends included, with the command of the block
                // reached last.
                deviceHandler.Log("Операция прервана: " + deviceHandler.currentControl?.command);

                deviceHandler.runCommands = false;
                //скидываю текущую команду
                deviceHandler.currentControl = null;
                deviceHandler.isRunCommandHandler = false;

                //визуалочка, возвращающая все кнопки старта
                foreach (StartControl item in deviceHandler.algoritms.Keys)
                {
                    Dispatcher.UIThread.Invoke(() =>
                    {
                        item.Button_Active();
                    });
                }
                cancelTokenSource = null;
            });
        }

        //метод пинга
        void start_ping()
        {
            cancelTokenSource_Ping = new CancellationTokenSource();
            token_Ping = cancelTokenSource_Ping.Token;
            Task.Run(() =>
            {
                while (true)
                {
                    Task task = sendPingAsync();
                    // Wait blocks one pool thread for the whole life of the loop.
                    task.Wait();
                    if (token_Ping.IsCancellationRequested)
                    {
                        break;
                    }
                }

                cancelTokenSource_Ping?.Cancel();
                cancelTokenSource_Ping = null;
            });
        }

        //остановка пинга
        public void stop_ping()
        {
            cancelTokenSource_Ping?.Cancel();
        }

        /// <summary>
        /// A null reply (no answer, 400, 404 or unreadable JSON) marks the kit disconnected and
        /// resets curDev to the default. Any other reply replaces curDev whole, and that object is
        /// what TaskFunction polls.
        /// </summary>
        async Task sendPingAsync()
        {
            var devState = await sendCommand("get/ping");
            //если вдруг пинг неудачный, то возвращается дефолт
            if (devState == null)
            {
                deviceHandler.isConnect = false;
                curDev = new Device(CurrentState.Disconnect, CurrentCommand.Waiting, 0, 0, "",  false, false, false);
            }
            else
            {
                deviceHandler.isConnect = true;
                curDev = devState;
            }

            // The blocking sleep sets the rate at about one round per second plus request time, so
            // TaskFunction's 50 ms checks see a new curDev at most about once a second.
            Thread.Sleep(1000);
        }

        //подпрограмма отправки фотографии
        private  async void takePhoto(string ip)
        {
            try
            {
             

                if (!Directory.Exists("photo"))
                {
                    Directory.CreateDirectory("photo");
                }

                //ограничение по количеству сохраняемых фоток
                List<string> photosUrls = new List<string>(Directory.GetFiles(Environment.CurrentDirectory + "/photo/"));
                // At 50 or more files, only the file that sorts first by name is deleted, so each
                // photo removes at most one old file; every file in the folder counts, not only
                // PNGs.
                if (photosUrls.Count >= 50)
                {
                    photosUrls.Sort();
                    FileInfo fileInf = new FileInfo(photosUrls[0]);
                    if (fileInf.Exists)
                    {
                        fileInf.Delete();
                    }
                    photosUrls.RemoveAt(0);
                }

                //время сейчас
                DateTime time = DateTime.Now;
                // The parts are not zero-padded, and a second photo taken within the same second
                // writes to the same path.
                string timeNow = time.Year.ToString() + "_" + time.Month.ToString() + "_" + time.Day.ToString() + "_" + time.Hour.ToString() + "_" + time.Minute.ToString() + "_" + time.Second.ToString();
                try
                {
                    // The first request changes a camera setting and its reply is disposed unread;
                    // the 100 ms pause comes before the capture request.
                    using var frameSizeRes = await client.GetAsync("http://" + ip + "/control?var=framesize&val=9");
                    Thread.Sleep(100);
                    string url = "http://" + ip + "/capture?_cb=711026882506";
                    string path = "photo/image_" + timeNow + ".png";
                    using Stream streamGot = await client.GetStreamAsync(url);
                    // The stream is read, rotated and written to disk before ReloadPhotos rebuilds
                    // the gallery.
                    rotateAndSavePhoto(streamGot, path);
                }
                catch
                {
                    deviceHandler.Log("Ошибка фото");
                    // This changes only the current curDev object; the next ping round replaces it
                    // with the kit's own value.
                    curDev.isCamConnect = false;
                }

                ReloadPhotos();
            }
            catch (Exception)
            {
                deviceHandler.Log("Ошибка фото");
            }
        }

        //конвертация и сохранение фоточки
        public void rotateAndSavePhoto(Stream stream, string path)
        {
            // Decodes the whole stream into one image, turns it by 270 degrees and writes it as
            // PNG; every intermediate image is disposed when the method leaves.
            using var image = SKImage.FromEncodedData(stream);
            using var originalBitmap = SKBitmap.FromImage(image);
            using var rotateBitmap = Rotate(originalBitmap, 270);
            using (var data = rotateBitmap.Encode(SKEncodedImageFormat.Png, 100))
            using (var s = System.IO.File.OpenWrite(path))
                data.SaveTo(s);
        }
        /// <summary>
        /// The canvas is sized to the rotated bounding box; the origin moves to its centre,
        /// rotates, and moves back by half the source size so the source is drawn centred, with
        /// integer halves. At 270 degrees sine is 1 and cosine nearly 0, so a 640×480 bitmap gives
        /// 480×640: translate (240,320), rotate, translate (-320,-240). The caller owns the
        /// returned bitmap.
        /// </summary>
        public static SKBitmap Rotate(SKBitmap bitmap, double angle)
        {
            double radians = Math.PI * angle / 180;

            float sine = (float)Math.Abs(Math.Sin(radians));

            float cosine = (float)Math.Abs(Math.Cos(radians));

            int originalWidth = bitmap.Width;

            int originalHeight = bitmap.Height;



            int rotatedWidth = (int)(cosine * originalWidth + sine * originalHeight);

            int rotatedHeight = (int)(cosine * originalHeight + sine * originalWidth);



            var rotatedBitmap = new SKBitmap(rotatedWidth, rotatedHeight);



            using (var surface = new SKCanvas(rotatedBitmap))

            {

                surface.Clear();

                surface.Translate(rotatedWidth / 2, rotatedHeight / 2);

                surface.RotateDegrees((float)angle);

                surface.Translate(-originalWidth / 2, -originalHeight / 2);

                surface.DrawBitmap(bitmap, new SKPoint());

            }

            return rotatedBitmap;

        }

        //стартоввая команда (для интерфейса)

        private async Task<Device> CommandAsync(string command)
        {

            return await sendCommand(command);
        }

        //асинхронная отправка http-запроса
        private async Task<Device> sendCommand(string command)
        {
            Device curDeviceState = null;
            try
            {
                var getResult = await client.GetAsync(kitUrl + command);

                if (getResult.StatusCode == System.Net.HttpStatusCode.BadRequest || getResult.StatusCode == System.Net.HttpStatusCode.NotFound)
                {

                }
                else
                {
                    curDeviceState = await getResult.Content.ReadFromJsonAsync<Device>();

                }
            }
            catch (Exception)
            {
            }
            return curDeviceState;
        }

        //вызывается при прерывании алгоритма
        public void FinishCommands()
        {
            cancelTokenSource?.Cancel();
        }
        #endregion


        #region Photos functions

        /// <summary>
        /// Rebuilds the gallery from scratch from the .png files in the photo folder, sorted by
        /// name and reversed so the name that sorts last comes first. Each Photo's GetPicture runs
        /// before the new list replaces Photos in one assignment.
        /// </summary>
        public void ReloadPhotos()
        {
            var photos = new AvaloniaList<Photo>();

            if (!Directory.Exists("photo"))
            {
                Directory.CreateDirectory("photo");
            }

            List<string> photosUrls = new List<string>(Directory.GetFiles(Environment.CurrentDirectory + "/photo/"));
            photosUrls.Sort();
            photosUrls.Reverse();

            foreach (string photoUrl in photosUrls)
            {
                if (photoUrl.EndsWith(".png"))
                    photos.Add(new Photo(photoUrl));
            }

            //отдельно получаем все картинки
            foreach (Photo photo in photos)
            {
                photo.GetPicture();
            }
            Photos = photos;

        }

        /// <summary>
        /// The save button shows only when exactly one photo is selected; none or several hide it.
        /// </summary>
        private void SelectedPhotosOnCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            if (SelectedPhotos.Count == 1)
                SelectedPhotos_VisibleSaveButton = true;
            else
                SelectedPhotos_VisibleSaveButton = false;
        }
        #endregion

        #region Логи

        public string ShownLog
        {
            get => textLog1;
            set
            {
                this.RaiseAndSetIfChanged(ref textLog1, value);
            }

        }

        public void ClearLog()
        {
            ShownLog = "";
        }
        #endregion

        /// <summary>
        /// Refuses to run unless the latest ping succeeded. Otherwise every start button in
        /// UserItems is disabled, the pressed one included, before the run begins.
        /// </summary>
        public void Start(StartControl start)
        {
            //алгоритм не может быть запущен, если нет соединения с работом
            if (!deviceHandler.isConnect)
            {
                ShowMessage(vm.Localizer.Message_NoConnection);
                return;
            }

            //алгоритм не может быть запущен, если кнопка СТАРТ неактивна (выполняется уже другой алгоритм)
            foreach (var item in UserItems)
            {
                if (item is StartControl start_)
                {
                    start_.Button_Disactive();
                }
            }

            StartCommands(start);
        }

        public void Finish()
        {
            FinishCommands();
        }

        /// <summary>
        /// Files are deleted first, and missing files are skipped. Then each selected photo leaves
        /// Photos, counting down so indices stay valid even if SelectedPhotos shrinks during the
        /// loop. Clearing the selection hides the save button through the collection handler.
        /// </summary>
        public void DeletePhotos()
        {
            foreach (Photo olo in SelectedPhotos)
            {
                FileInfo fileInf = new FileInfo(olo.url);
                if (fileInf.Exists)
                {
                    fileInf.Delete();
                }

            }
            for (int i = SelectedPhotos.Count - 1; i >= 0; i--)
            {

                Photos.Remove(SelectedPhotos[i]);

            }
            SelectedPhotos.Clear();
        }

        //следующий блок после текущего
        internal static BaseCreateControl GetNextItem(BaseCreateControl curControl)
        {
            // Slot 0 is the outgoing link; null comes back when the slot or its link is empty or
            // nothing is attached.
            return curControl.RightLineBindings[0]?.lineBinding?.RightItem;
        }

        //блок вопроса условия
        internal static BaseCreateControl GetConditionItem(IfElseControl curControl)
        {
            // Slot 2 holds the condition block of an if block.
            return curControl.RightLineBindings[2].lineBinding?.RightItem;
        }

        //блок ветки "да"
        internal static BaseCreateControl GetTrueItem(IfElseControl curControl)
        {
            // Slot 0 doubles as the true branch of an if block.
            return curControl.RightLineBindings[0].lineBinding?.RightItem;
        }

        //блок ветки "нет"
        internal static BaseCreateControl GetFalseItem(IfElseControl curControl)
        {
            // Slot 1 holds the false branch.
            return curControl.RightLineBindings[1].lineBinding?.RightItem;
        }


       /// <summary>
       /// Within this class IsTimeOut comes only from TaskFunction's polling limit.
       /// </summary>
       private enum CommandState
        {
            IsDone,
            IsFailed,
            IsCanceled,
            IsTimeOut
        }

        /// <summary>
        /// Runs one block and then, by recursion, everything after it, so the call returns the
        /// result of the whole remaining chain and the stack grows one frame per block. A while
        /// block runs its connected block once, and a function block waits synchronously on
        /// TaskFunction. An if block runs its condition chain, then takes the true branch on IsDone
        /// and the false branch on IsFailed.
        /// </summary>
        private CommandState StartCommand(BaseCreateControl currentControl)
        {
            CommandState state = CommandState.IsFailed;

            // Checked once per block, so cancellation stops the chain before the next block
            // starts.
            if (token.IsCancellationRequested)
                return CommandState.IsCanceled;

            deviceHandler.currentControl = currentControl;

            //тут подпрограмма по команде
            if (currentControl is WhileControl while_)
            {
                var connectedItem = GetNextItem(while_);
                //если блок подсоединен, выполняем его и возвращаем его результат, если нет - возвращаем IsDone
                state = connectedItem == null ? CommandState.IsDone : StartCommand(connectedItem);


            }
            else
            if (currentControl is FunctionControl function)
            {
                // Result blocks this worker thread until the command and its polling finish.
                var res_ = TaskFunction(function).Result; //команды обрабатываем асинхронно


                if (res_ == CommandState.IsDone)//если выполнено
                {
                    var item = GetNextItem(function);
                    //если блок подсоединен, выполняем его и возвращаем его результат, если нет - возвращаем IsDone (переходим к следующему блоку)
                    state = item == null ? CommandState.IsDone : StartCommand(item);
                }
                else
                    state = res_; //если не выполнено, возвращаем это


            }
            else
            if (currentControl is IfElseControl ifElse)
            {
                //выполняется вопрос из третьего linebinding
                var question = GetConditionItem(ifElse);

                if (question != null)
                {

                    BaseCreateControl nextItem = null;

                    //выполняется команда вопроса
                    switch (StartCommand(question))
                    {
                        case CommandState.IsDone:
                            nextItem = GetTrueItem(ifElse);
                            break;
                        case CommandState.IsFailed:
                            nextItem = GetFalseItem(ifElse);
                            break;
                        case CommandState.IsCanceled:
                            state = CommandState.IsCanceled;
                            break;
                    }

                    if (nextItem != null)
                        state = StartCommand(nextItem);
                }
            }
            // currentControl was overwritten by every nested call, so the error lamp goes on the
            // block reached last, and each level of a failing chain lights that same block again.
            if (state == CommandState.IsFailed)
            {
                Dispatcher.UIThread.Invoke(() =>
                {
                    deviceHandler.currentControl?.ModeOn(deviceHandler.currentControl.Error);
                });
            }

            return state;
        }



        /// <summary>
        /// Sends the block's command and accepts only a reply in StartCommand state; anything else,
        /// null included, returns IsFailed without polling. Otherwise it checks curDev, which the
        /// ping loop replaces about once a second, every 50 ms until the kit reports done or
        /// failed, the run is canceled or the round limit is reached.
        /// </summary>
        private async Task<CommandState> TaskFunction(FunctionControl currentControl)
        {
            Device? curDevState = null;
            CommandState state = CommandState.IsFailed;


           
            curDevState = await CommandAsync(currentControl.command);


            // The photo is requested as soon as the reply names a camera address, before the
            // command's completion is known.
            if (currentControl is CameraTakePhotoControl)
            {
                if (curDevState != null && curDevState.camIP != "")
                {
                    takePhoto(curDevState.camIP);
                }
            }

            if (curDevState?.currentState == CurrentState.StartCommand)
            {
                // Seeding curDev with the reply means the loop keeps seeing StartCommand until a
                // ping brings the next state.
                curDev = curDevState;

                int i = 0;
                while (true)
                {
                    if (curDev.currentState == CurrentState.CommandIsDone)
                    {
                        state = CommandState.IsDone;
                        // The readings are those of the completed state, not of the command's reply.
                        curDevState = curDev;
                      var  control = currentControl as SunPanelsGetControl;
                        if (control != null)
                        {
                          Dispatcher.UIThread.Invoke(() =>
                          {
                              control.SunPanel1.Text = curDevState.sunA.ToString();
                          });Dispatcher.UIThread.Invoke(() =>
                          {
                              control.SunPanel2.Text = curDevState.sunB.ToString();
                          });
                        }
                        break;//команда выполнена успешно
                    }
                    else if (curDev.currentState == CurrentState.CommandIsFailed)
                    {
                        state = CommandState.IsFailed;
                        break;//ошибка выполнеия
                    }
                    else if (token.IsCancellationRequested)
                    {
                        state = CommandState.IsCanceled;
                        break;//ошибка токена
                    }
                    // Each round sleeps 50 ms, so the default limit of 100 rounds is about 5
                    // seconds. A timer block allows TimerValue*20+40 rounds, which is TimerValue
                    // plus 2 seconds: a value of 3 gives 100 rounds. Cancellation is tested before
                    // the sleep and the limit after it.
                    Thread.Sleep(50);
                    i++;
                    //здесь тайм-аут
                    var timer = currentControl as TimerControl;
                    if (timer != null)
                    {
                        int deadTime = timer.TimerValue * 20 + 40;
                        if (i >= deadTime)
                        {
                            state = CommandState.IsTimeOut;
                            break;
                        }
                    }
                    else
                    if (i >= 100)
                    {
                        state = CommandState.IsTimeOut;
                        break;
                    }

                }
            }

            return state;

        }
        #endregion





    }
}
