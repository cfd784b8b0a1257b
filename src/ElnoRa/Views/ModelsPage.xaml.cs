/*
 * Code-behind for the model lookup page: Search queries FashionDbService with the trimmed keyword
 * and fills LstModels, and selecting a model loads its variants by ItemId into LstVariants. Both
 * handlers catch any failure and show its message in LblStatus.
 */
using ElnoRa.Models;
using ElnoRa.Services;

namespace ElnoRa.Views;

public partial class ModelsPage : ContentPage
{
    public ModelsPage() => InitializeComponent();

    // ── البحث بالاسم أو INV / باركود ──
    private async void Search_Clicked(object sender, EventArgs e)
    {
        var keyword = EntKeyword.Text?.Trim() ?? "";
        if (keyword.Length == 0)
        {
            LblStatus.Text = "⚠ أدخل اسم الموديل أو رقم INV";
            return;
        }

        LblStatus.Text          = "⏳ جارٍ البحث...";
        LblModel.Text           = "";
        // Clearing the heading and the variants first keeps an earlier model's details from
        // showing beside the new results.
        LstVariants.ItemsSource = null;
        try
        {
            var models = await FashionDbService.SearchModelsAsync(keyword);
            LstModels.ItemsSource = models;
            LblStatus.Text        = models.Count == 0 ? "لا توجد نتائج" : $"عدد الموديلات: {models.Count}";
        }
        catch (Exception ex)
        {
            LblStatus.Text = "❌ " + ex.Message;
        }
    }

    // ── ألوان ومقاسات الموديل المختار ──
    private async void Models_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // A cleared selection has no first item, so nothing is reloaded then.
        if (e.CurrentSelection.FirstOrDefault() is not FashionModel model) return;

        LblModel.Text = model.ItemString;
        try
        {
            LstVariants.ItemsSource = await FashionDbService.GetModelVariantsAsync(model.ItemId);
        }
        catch (Exception ex)
        {
            LblStatus.Text = "❌ " + ex.Message;
        }
    }
}
