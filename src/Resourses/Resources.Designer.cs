namespace EduControl.Resourses {
    /// <summary>
    ///   Класс ресурсов со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или убрать член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("EduControl.Resourses.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурсов со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Камера.
        /// </summary>
        public static string Camera {
            get {
                return ResourceManager.GetString("Camera", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Камера.
        /// </summary>
        public static string CameraMenu {
            get {
                return ResourceManager.GetString("CameraMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отмена.
        /// </summary>
        public static string CancelButton {
            get {
                return ResourceManager.GetString("CancelButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подключите камеру.
        /// </summary>
        public static string Control_Camera_IsConnect_Name {
            get {
                return ResourceManager.GetString("Control_Camera_IsConnect_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Блок не выполнится до тех пор, пока не будет подключена камера и подключение не будет подтверждено. МАКСИМАЛЬНОЕ ВРЕМЯ ПОДКЛЮЧЕНИЯ: 20 секунд!.
        /// </summary>
        public static string Control_Camera_IsConnect_ToolTip {
            get {
                return ResourceManager.GetString("Control_Camera_IsConnect_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сделать фото.
        /// </summary>
        public static string Control_Camera_TakePhoto_Name {
            get {
                return ResourceManager.GetString("Control_Camera_TakePhoto_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на При вводе в блок управляющего сигнала равного 1, камера сделает фотоснимок. Фотоснимок будет загружен в галерею и будет доступен для просмотра от всех последующих блоков!.
        /// </summary>
        public static string Control_Camera_TakePhoto_ToolTip {
            get {
                return ResourceManager.GetString("Control_Camera_TakePhoto_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на If-Else.
        /// </summary>
        public static string Control_IfElse_Name {
            get {
                return ResourceManager.GetString("Control_IfElse_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на При вводе управляющего сигнала не равного 0 ,выполняет действия только две комманды подключённые к ИСТИННОМУ ВЫХОДУ (Истинный выход), после чего передаёт управление блоку вывода(Центральный). При вводе значения равного 0 выполняет команды подключённые к Ложному выходу(Ложный выход), 
        ///После выполнения команд передаёт управление команде подключённой к блоку вывода(Центральный).
        ///.
        /// </summary>
        public static string Control_IfElse_ToolTip {
            get {
                return ResourceManager.GetString("Control_IfElse_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Старт.
        /// </summary>
        public static string Control_Start_Name {
            get {
                return ResourceManager.GetString("Control_Start_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Блок старта, с него начинается выполнение алгоритма управления!.
        /// </summary>
        public static string Control_Start_ToolTip {
            get {
                return ResourceManager.GetString("Control_Start_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Закрыть панели.
        /// </summary>
        public static string Control_SunPanels_Close_Name {
            get {
                return ResourceManager.GetString("Control_SunPanels_Close_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Блок не выполнится до тех пор, пока не будет подключена SunPanels и подключение не будет подтверждено. МАКСИМАЛЬНОЕ ВРЕМЯ ПОДКЛЮЧЕНИЯ: 20 секунд!.
        /// </summary>
        public static string Control_SunPanels_Close_ToolTip {
            get {
                return ResourceManager.GetString("Control_SunPanels_Close_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Получить показания панелей.
        /// </summary>
        public static string Control_SunPanels_GetData_Name {
            get {
                return ResourceManager.GetString("Control_SunPanels_GetData_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на При вводе в блок управляющего сигнала равного 1, солнечные панели отобразят затенение.
        /// </summary>
        public static string Control_SunPanels_GetData_ToolTip {
            get {
                return ResourceManager.GetString("Control_SunPanels_GetData_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подключите солнечные панели.
        /// </summary>
        public static string Control_SunPanels_IsConnect_Name {
            get {
                return ResourceManager.GetString("Control_SunPanels_IsConnect_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Блок не выполнится до тех пор, пока не будут подключены солнечные панели и подключение не будет подтверждено. МАКСИМАЛЬНОЕ ВРЕМЯ ПОДКЛЮЧЕНИЯ: 20 секунд!.
        /// </summary>
        public static string Control_SunPanels_IsConnect_ToolTip {
            get {
                return ResourceManager.GetString("Control_SunPanels_IsConnect_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Открыть панели.
        /// </summary>
        public static string Control_SunPanels_Open_Name {
            get {
                return ResourceManager.GetString("Control_SunPanels_Open_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Блок не выполнится до тех пор, пока не будут открыты панели и подключение не будет подтверждено. МАКСИМАЛЬНОЕ ВРЕМЯ ПОДКЛЮЧЕНИЯ: 20 секунд!.
        /// </summary>
        public static string Control_SunPanels_Open_ToolTip {
            get {
                return ResourceManager.GetString("Control_SunPanels_Open_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Таймер.
        /// </summary>
        public static string Control_Timer_Name {
            get {
                return ResourceManager.GetString("Control_Timer_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на При получении управляющего сигнала равного 1, таймер отсчитывает время, заданное пользователем, по истечении времени таймер передаст управляющий сигнал равный 1..
        /// </summary>
        public static string Control_Timer_ToolTip {
            get {
                return ResourceManager.GetString("Control_Timer_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на While.
        /// </summary>
        public static string Control_While_Name {
            get {
                return ResourceManager.GetString("Control_While_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Блок запускает простой цикл:
        ///Покуда на левом входе подана 1, выполняется то что внутри цикла;
        ///Покуда на левом входе подан 0, выполняется то что под циклом. .
        /// </summary>
        public static string Control_While_ToolTip {
            get {
                return ResourceManager.GetString("Control_While_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создать проект.
        /// </summary>
        public static string CreateProject {
            get {
                return ResourceManager.GetString("CreateProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Введите название проекта:.
        /// </summary>
        public static string EnterProjectName {
            get {
                return ResourceManager.GetString("EnterProjectName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Если.
        /// </summary>
        public static string If {
            get {
                return ResourceManager.GetString("If", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы хотите сохранить проект?.
        /// </summary>
        public static string IfSaveProject {
            get {
                return ResourceManager.GetString("IfSaveProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Устройство не подключено!.
        /// </summary>
        public static string Message_NoConnection {
            get {
                return ResourceManager.GetString("Message_NoConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Укажите новое имя точки доступа.
        /// </summary>
        public static string NewNameAP {
            get {
                return ResourceManager.GetString("NewNameAP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нет.
        /// </summary>
        public static string NoButton {
            get {
                return ResourceManager.GetString("NoButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Фотографий пока нет.
        /// </summary>
        public static string NoPhotos {
            get {
                return ResourceManager.GetString("NoPhotos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ок.
        /// </summary>
        public static string OkButton {
            get {
                return ResourceManager.GetString("OkButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пароль.
        /// </summary>
        public static string PasswordWatermark {
            get {
                return ResourceManager.GetString("PasswordWatermark", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Payload.
        /// </summary>
        public static string Payload {
            get {
                return ResourceManager.GetString("Payload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проекты.
        /// </summary>
        public static string Projects {
            get {
                return ResourceManager.GetString("Projects", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сохранить.
        /// </summary>
        public static string SaveButton {
            get {
                return ResourceManager.GetString("SaveButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пространство.
        /// </summary>
        public static string Space {
            get {
                return ResourceManager.GetString("Space", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Старт.
        /// </summary>
        public static string Start {
            get {
                return ResourceManager.GetString("Start", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Солнечные панели.
        /// </summary>
        public static string SunPanels {
            get {
                return ResourceManager.GetString("SunPanels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Солнечные панели.
        /// </summary>
        public static string SunPanelsMenu {
            get {
                return ResourceManager.GetString("SunPanelsMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Меню.
        /// </summary>
        public static string SystemMenu {
            get {
                return ResourceManager.GetString("SystemMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сделать фото.
        /// </summary>
        public static string TakePhoto {
            get {
                return ResourceManager.GetString("TakePhoto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пароль преподавателя.
        /// </summary>
        public static string TeachersPassword {
            get {
                return ResourceManager.GetString("TeachersPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Таймер.
        /// </summary>
        public static string Timer {
            get {
                return ResourceManager.GetString("Timer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавить новое пространство для блоков.
        /// </summary>
        public static string ToolTip_AddNewWorkSpace {
            get {
                return ResourceManager.GetString("ToolTip_AddNewWorkSpace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Очистить текущее рабочее пространство.
        /// </summary>
        public static string ToolTip_ClearCurrentWorkSpace {
            get {
                return ResourceManager.GetString("ToolTip_ClearCurrentWorkSpace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Индикация подключения устройства.
        /// </summary>
        public static string ToolTip_IndicationOfConnection {
            get {
                return ResourceManager.GetString("ToolTip_IndicationOfConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Открыть панель управления.
        /// </summary>
        public static string ToolTip_OpenControlPanel {
            get {
                return ResourceManager.GetString("ToolTip_OpenControlPanel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на /// Фотографии, сделанные во время выполнения программ .Фотографии удаляются при закрытии программы.
        /// </summary>
        public static string ToolTip_PhotoPanel {
            get {
                return ResourceManager.GetString("ToolTip_PhotoPanel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Название проекта.
        /// </summary>
        public static string ToolTip_ProjectName {
            get {
                return ResourceManager.GetString("ToolTip_ProjectName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на сохранить проект и вернутся в главное меню.
        /// </summary>
        public static string ToolTip_SaveAndReturn {
            get {
                return ResourceManager.GetString("ToolTip_SaveAndReturn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Остановить выполнение алгоритма.
        /// </summary>
        public static string ToolTip_StopAlgExecution {
            get {
                return ResourceManager.GetString("ToolTip_StopAlgExecution", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на While.
        /// </summary>
        public static string While {
            get {
                return ResourceManager.GetString("While", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Да.
        /// </summary>
        public static string YesButton {
            get {
                return ResourceManager.GetString("YesButton", resourceCulture);
            }
        }
    }
}
